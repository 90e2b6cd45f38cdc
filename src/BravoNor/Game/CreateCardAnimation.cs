/*
 * Places an existing card view into a lane and switches it to its on-board look. On start it finds
 * the card and lane controllers by id, shifts the lane's other cards around OrderInLane, adds and
 * positions the card, and builds a view state from the face-down flag and the lane's type. A
 * face-up card completes only after the on-play tooltip finishes, while a face-down card completes
 * at once.
 */
namespace BravoNor.Game
{
    using Application;
    using Core.Utilities;
    using Engine;
    using Engine.Components;
    using UnityEngine;

    public class CreateCardAnimation : EffectAnimation
    {
        [Inject]
        public EntityViewMapper ViewMap { private get; set; }
        [Inject]
        public EntityModel EntityModel { private get; set; }
        [Inject]
        public InGameCardTooltipManager TooltipManager { private get; set; }
        [Inject]
        public CardViewStateFactory ViewStateFactory { private get; set; }

        bool IsComplete;
        CardView CardView;

        public int CardId;
        public int LaneId;     
        public int OrderInLane;
        public bool IsFaceDown;

        public override bool IsCompleted()
        {
            return IsComplete;
        }

        public override bool CanYield()
        {
            // Yielding is allowed only once the card is done, the same condition IsCompleted
            // reports.
            return IsComplete;
        }

        protected override void OnStarted()
        {
            CardView = ViewMap.GetViewObject<CardView>(CardId);
            ShowCard();
        }

        void ShowCard()
        {
            LaneViewController laneView = ViewMap.GetViewObject<LaneViewController>(LaneId);
            // The target position is read before the other cards are repositioned and this card is
            // added to the lane.
            Vector3 position = laneView.GetLanePositionForCard(CardId, OrderInLane);

            laneView.RepositionCardsExcluding(CardView, OrderInLane);
            laneView.AddToLane(CardView, OrderInLane);
            CardView.SetPosition(position);

            Entity lane = EntityModel.GetEntityById(LaneId);
            // The lane type comes from the lane entity in the model rather than from the lane
            // view, and together with IsFaceDown it selects the view state.
            LaneType laneType = LaneUtils.GetLaneTypeFromEntity(lane);

            CardViewState viewState = ViewStateFactory.Create(IsFaceDown, laneType);
            CardView.TransformOnBoard(viewState);
            
            ShowOrSkipToolTip(CardView, IsFaceDown);
        }

        void ShowOrSkipToolTip(CardView card, bool isFaceDown)
        {
            if (!isFaceDown)
            {
                // HandleCompleted is the tooltip's callback, so the animation stays incomplete
                // until the tooltip ends.
                TooltipManager.ShowOnPlayToolTip(card, HandleCompleted);
            }
            else
            {
                HandleCompleted();
            }
        }

        void HandleCompleted()
        {
            IsComplete = true;
            CompleteSignal.Dispatch(this);
        }
    }
}
