/*
 * An effect animation that moves a card from hand into a lane in one step and reports completion
 * through CompleteSignal, either at once or after an on-play tooltip finishes. OnStarted resolves
 * the card, hand and lane views from their ids. IsCompleted and CanYield both report the same
 * completion flag.
 */
using BravoNor.Common;
using BravoNor.CopernicusEvents;
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Components;
using UnityEngine;

namespace BravoNor.Game
{
    /// <summary>
    /// Animation for playing a card into a specified lane. Looks up the lane view and snaps the card there, tells the lane to position the card and adjust the cards already there.
    /// </summary>
    public class PlayCardToLaneAnimation : EffectAnimation, CardViewProvider
    {
        private const float MINIMUM_DISTANCE_BEFORE_SNAPPING = 1f;

        private const float ANIMATION_SPEED = 0.08f;

        public int HandId;
        public int CardId;
        public int LaneId;
        public int OrderInLane;
        public bool ShouldShowToolTip;
        public bool IsFacedown;

        private const float SHOW_TOOL_TIP_TIME = 1f;

        [Inject]
        public EntityViewMapper EntityViewMapper { private get; set; }

        [Inject]
        public EntityModel EntityModel { private get; set; }

        [Inject]
        public InGameCardTooltipManager TooltipManager { private get; set; }

        [Inject]
        public CardViewStateFactory ViewStateFactory { private get; set; }


        public CardView CardView { get; private set; }
        bool IsComplete;
        HandView Hand;
        LaneViewController Lane;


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
            InitializeViewComponents();
            // The target position is read before the card is added to the lane and the other cards
            // are moved, so it reflects the lane before this card is inserted.
            Vector3 playedLanePosition = Lane.GetLanePositionForCard(CardId, OrderInLane);
            Hand.RemoveFromHand(CardView);
            Lane.AddToLane(CardView, OrderInLane);
            // Repositions the other cards in the lane; the played card itself is placed by the
            // snap below.
            Lane.RepositionCardsExcluding(CardView, OrderInLane);

            SnapCardIntoPosition(playedLanePosition, CardView);
            ShowOrSkipToolTip(CardView);
        }

        private void InitializeViewComponents()
        {
            CardView = EntityViewMapper.GetViewObject<CardView>(CardId);
            Hand = EntityViewMapper.GetViewObject<HandView>(HandId);
            Lane = EntityViewMapper.GetViewObject<LaneViewController>(LaneId);
        }

        private void SnapCardIntoPosition(Vector3 playedLanePosition, CardView card)
        {
            // Sets the position directly with no tween, then switches the card's board look based
            // on its facedown state and the lane's type.
            card.GetGameObject().transform.position = playedLanePosition;
            Entity lane = EntityModel.GetEntityById(LaneId);
            LaneType laneType = LaneUtils.GetLaneTypeFromEntity(lane);
            CardViewState viewState = ViewStateFactory.Create(IsFacedown, laneType);
            card.TransformOnBoard(viewState);
        }

        private void ShowOrSkipToolTip(CardView card)
        {
            if (!IsFacedown && ShouldShowToolTip)
            {
                // Completion is deferred to the tooltip manager's callback, so IsCompleted stays
                // false until the tooltip manager calls back.
                TooltipManager.ShowOnPlayToolTip(card, HandleCompleted);
            }
            else
            {
                // Facedown cards never show the tooltip, whatever ShouldShowToolTip says.
                HandleCompleted();
            }
        }

        private void HandleCompleted()
        {
            IsComplete = true;
            // The flag is set before dispatching, so listeners of CompleteSignal already see
            // IsCompleted return true.
            CompleteSignal.Dispatch(this);
        }
    }
}
