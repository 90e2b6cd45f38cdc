/*
 * Moves one card view from one lane view to another as a queued effect animation. SetData resolves
 * the lane views and the slot order, so it must run after injection and before the animation
 * starts. OnStarted updates both lanes' bookkeeping first and then tweens the card to its slot.
 * When the tween ends, the card gets its played-to-board state for the new lane's type and the
 * animation finishes.
 */
using BravoNor.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Core.Utilities;
using UnityEngine;

namespace BravoNor.Game
{
    public class MoveCardToLaneAnimation : EffectAnimation
    {
        /// <summary>
        /// Seconds of tween per world unit moved: a card 10 units away moves for 0.5 seconds.
        /// </summary>
        private const float TIME_PER_UNIT_MOVED = 0.05f;

        private int CardId;
        private CardView CardView;
        private LaneViewController OldLane, NewLane;
        private int OrderInNewLane;
        private bool IsComplete;

        [Inject]
        public TweenFactory TweenFactory { private get; set; }
        
        [Inject]
        public EntityViewMapper ViewMap { private get; set; }
        
        [Inject]
        public EntityModel EntityModel { private get; set; }

        public override bool IsCompleted()
        {
            return IsComplete;
        }

        public override bool CanYield()
        {
            return IsComplete;
        }

        protected override void OnStarted()
        {
            CardView = ViewMap.GetViewObject<CardView>(CardId);
            GameObject cardViewObject = CardView.GetGameObject();

            // The target slot is computed before the lanes are changed, and the distance is
            // measured from the card's current world position.
            Vector3 newPosition = NewLane.GetLanePositionForCard(CardId, OrderInNewLane);
            float moveDistance = Vector3.Distance(newPosition, cardViewObject.transform.position);
            float moveTime = moveDistance * TIME_PER_UNIT_MOVED;

            // The new lane repositions its other cards around the slot before this card is added
            // to it, so those cards shift while this one is still travelling.
            OldLane.RemoveFromLane(CardView);
            NewLane.RepositionCardsExcluding(CardView, OrderInNewLane);
            NewLane.AddToLane(CardView, OrderInNewLane);
             
            LTDescr animation = TweenFactory.Move(cardViewObject, newPosition, moveTime);
            animation.setOnComplete(HandleCardArrivedAtPosition);
            animation.setEase(LeanTweenType.easeOutCubic);
            RunningTweens.Add(animation);
        }

        private void HandleCardArrivedAtPosition()
        {
            Entity laneEntity = EntityModel.GetEntityById(NewLane.GetLaneId());
            LaneType lane = LaneUtils.GetLaneTypeFromEntity(laneEntity);
            CardViewState state = new CardViewState(lane, false, false);
            CardView.HandlePlayedToBoard(state);
            IsComplete = true;

            FinishAnimation();
        }

        public void SetData(int cardId, int targetLaneId, int oldLaneId, int orderInNewLane)
        {
            CardId = cardId;
            NewLane = ViewMap.GetViewObject<LaneViewController>(targetLaneId);
            OldLane = ViewMap.GetViewObject<LaneViewController>(oldLaneId);
            OrderInNewLane = orderInNewLane;
        }
    }
}
