/*
 * Effect animation that swaps a card's board view for its transformed version. It removes the old
 * view from the lane and deletes it. It then maps the replacement view, which the mapper held as
 * pending for the same card id, places it at the old position and lane order, and plays its
 * played-to-board reaction for the lane's type. Last it shows the on-play tooltip. The animation
 * completes only when the tooltip manager calls back.
 */
using BravoNor.Engine;
using BravoNor.CopernicusEvents;
using BravoNor.Core.Utilities;

using strange.extensions.injector.api;
using UnityEngine;

namespace BravoNor.Game
{
    public class TransformCardAnimation : EffectAnimation
    {
        [Inject]
        public EntityViewMapper ViewMap
        {
            private get;
            set;
        }

        [Inject]
        public CardViewDeleter CardDeleter
        {
            private get;
            set;
        }

        [Inject]
        public EntityModel EntityModel
        {
            private get;
            set;
        }

        [Inject]
        public InGameCardTooltipManager TooltipManager
        {
            private get;
            set;
        }
        
        public int TransformedCardId;
        
        public int CardId;
        
        public int LaneId;

        public int OrderInLane;
        
        /// <summary>
        /// IsCompleted and CanYield both wait on the tooltip callback in HandleCompleted.
        /// </summary>
        public override bool IsCompleted()
        {
            return this.IsComplete;
        }

        public override bool CanYield()
        {
            return this.IsComplete;
        }
        
        private bool IsComplete;
        
        protected override void OnStarted()
        {
            LaneViewController lane = this.ViewMap.GetViewObject<LaneViewController>(this.LaneId);
            CardView originalCard = this.ViewMap.GetViewObject<CardView>(this.CardId);
            // Read before the old card is deleted, because the new view is placed at this
            // position.
            Vector3 oldCardPosition = originalCard.GetGameObject().transform.position;

            // Get the replacement card
            CardView newCard = this.ViewMap.GetToReplaceViewObject<CardView>(this.CardId);

            // Replace the original card with the new version in the lane
            RemoveOldCard(lane, originalCard);

            // Show the new card with a similar animation to Spawning animations
            ShowNewCard(oldCardPosition, lane, newCard);

            // Runs last, after the new card is in the lane and the view map.
            ShowToolTip(newCard);
        }

        private void RemoveOldCard(LaneViewController lane, CardView oldCardView)
        {
            // The view is taken out of the lane before it is deleted.
            lane.RemoveFromLane(oldCardView);
            this.CardDeleter.DeleteCard(oldCardView);
        }

        private void ShowNewCard(Vector3 position, LaneViewController lane, CardView newCardView)
        {
            // Add the Card to the ViewMap
            this.ViewMap.RemoveToReplaceViewObject(this.CardId);
            // The pending replacement is cleared before the new view takes the card id, so later
            // lookups by CardId return the new view.
            this.ViewMap.AddViewObject(this.CardId, newCardView);

            // Show Animation
            newCardView.SetPosition(position);
            lane.AddToLane(newCardView, this.OrderInLane);

            // The lane id is also used as an entity id, to read the lane type that sets the card's
            // view state.
            Entity entity = this.EntityModel.GetEntityById(this.LaneId);
            Engine.Components.LaneType type = LaneUtils.GetLaneTypeFromEntity(entity);
            CardViewState state = new CardViewState(type, false, false);
            newCardView.HandlePlayedToBoard(state);
        }

        private void ShowToolTip(CardView card)
        {
            this.TooltipManager.ShowOnPlayToolTip(card, HandleCompleted);
        }

        private void HandleCompleted()
        {
            // The flag is set before dispatch, so listeners see IsCompleted return true.
            this.IsComplete = true;
            this.CompleteSignal.Dispatch(this);
        }
    }
}
