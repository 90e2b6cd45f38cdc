/*
 * Drives a lane's hover feedback. The three setters must run before Start, which subscribes to the
 * view's hover events, shows both highlights and slides the local player's cards in the lane to
 * the highlight midpoint. Entering one spot moves those cards to the other spot and shows the
 * combat preview for the hovered spot; leaving a spot or the lane hides the preview. Stop slides
 * the cards to the back spot, while Cancel halts the tweens where they are. Both hide the
 * highlights and the overlay and unsubscribe.
 */
using System.Collections.Generic;
using BravoNor.Utilities;

namespace BravoNor.Game
{
    public class OccupiedLaneInteractionController : LaneInteractionController
    {
        [Inject]
        public TweenFactory TweenFactory { private get; set; }

        [Inject]
        public BravoNor.Core.Utilities.GameModel GameModel { private get; set; }

        private LaneViewComponent View;
        private LaneCombatOverlayController CombatOverlayController;
        private LaneViewElementProvider ViewElementProvider;
        /// <summary>
        /// Tweens that have started and not yet finished; each one removes itself on completion,
        /// and CancelRunningTweens halts the rest.
        /// </summary>
        private readonly List<global::LTDescr> RunningTweens = new List<global::LTDescr>();
        /// <summary>
        /// Gets the view and the highlight provider through SetView and SetHighlightProvider, so
        /// those must run before Start begins observing the spots.
        /// </summary>
        private readonly LaneHighlightHoverController HoverController = new LaneHighlightHoverController();

        public void SetView(LaneViewComponent view)
        {
            View = view;
            HoverController.View = View;
        }

        public void SetOverlayController(LaneCombatOverlayController controller)
        {
            CombatOverlayController = controller;
        }

        public void SetHighlightProvider(LaneViewElementProvider viewElementProvider)
        {
            ViewElementProvider = viewElementProvider;
            HoverController.ViewElementProvider = viewElementProvider;
        }

        public void Start()
        {
            // Clears hover state left from an earlier run before the listeners are added.
            View.HoverState.Reset();
            View.HoverState.ExitLane.AddListener(HandleExitLane);
            View.HoverState.EnterBackSpot.AddListener(HandleEnterBackSpot);
            View.HoverState.ExitBackSpot.AddListener(HandleExitBackSpot);
            View.HoverState.EnterFrontSpot.AddListener(HandleEnterFrontSpot);
            View.HoverState.ExitFrontSpot.AddListener(HandleExitFrontSpot);

            ViewElementProvider.GetBackHighlight().Show();
            ViewElementProvider.GetFrontHighlight().Show();
            HoverController.StartObservingBackSpot();
            HoverController.StartObservingFrontSpot();

            AnimateCardsToMidpoint();
        }

        private void HandleExitFrontSpot()
        {
            CombatOverlayController.Hide();
        }

        private void HandleExitBackSpot()
        {
            CombatOverlayController.Hide();
        }

        private void HandleExitLane()
        {
            AnimateCardsToMidpoint();
            CombatOverlayController.Hide();
        }

        private void HandleEnterBackSpot()
        {
            // Hovering the back spot pushes the local cards to the front spot, and the preview
            // shows combat for a card played at the back.
            AnimateCardsToPosition(LaneUIPosition.FrontSpot);
            CombatOverlayController.ShowCombatForPlayingCardAt(LaneUIPosition.BackSpot);
        }

        private void HandleEnterFrontSpot()
        {
            AnimateCardsToPosition(LaneUIPosition.BackSpot);
            CombatOverlayController.ShowCombatForPlayingCardAt(LaneUIPosition.FrontSpot);
        }

        private void AnimateCardsToPosition(LaneUIPosition index)
        {
            // Only the local player's cards in this lane move.
            IEnumerable<CardView> defenderCards = ViewElementProvider.GetCardsInLane(GameModel.LocalPlayerId);
            foreach (CardView card in defenderCards)
            {
                AnimateCardToPosition(card, index);
            }
        }

        private void AnimateCardsToMidpoint()
        {
            IEnumerable<CardView> defenderCards = ViewElementProvider.GetCardsInLane(GameModel.LocalPlayerId);
            foreach (CardView card in defenderCards)
            {
                UnityEngine.Vector3 midpoint = ViewElementProvider.GetHighlightMidpoint();
                AnimateCardToPosition(card, midpoint);
            }
        }

        /// <summary>
        /// Ends the interaction normally: the highlights go away, the local cards slide to the back
        /// spot in new tracked tweens, the listeners come off and the overlay hides.
        /// </summary>
        public void Stop()
        {
            DeactivateHighlights();
            ReturnCardsToPreviousPositions();
            RemoveViewListeners();
            CombatOverlayController.Hide();
        }

        private void DeactivateHighlights()
        {
            ViewElementProvider.GetBackHighlight().Hide();
            ViewElementProvider.GetFrontHighlight().Hide();
            HoverController.StopObservingBackSpot();
            HoverController.StopObservingFrontSpot();
        }

        /// <summary>
        /// Unlike Stop, halts running tweens so the cards stay where they were when cancelled, and
        /// starts no return animation.
        /// </summary>
        public void Cancel()
        {
            DeactivateHighlights();
            CancelRunningTweens();
            RemoveViewListeners();
            CombatOverlayController.Hide();
        }

        public LaneUIPosition GetOrderAt(UnityEngine.Vector2 position)
        {
            LaneHighlight backHighlight = ViewElementProvider.GetBackHighlight();
            // The back spot is checked first, so a position over both highlights counts as
            // BackSpot; a position over neither gives Invalid.
            if (backHighlight.Overlaps(position))
            {
                return LaneUIPosition.BackSpot;
            }
            LaneHighlight frontHighlight = ViewElementProvider.GetFrontHighlight();
            if (frontHighlight.Overlaps(position))
            {
                return LaneUIPosition.FrontSpot;
            }
            return LaneUIPosition.Invalid;
        }

        private void AnimateCardToPosition(ViewObject card, LaneUIPosition index)
        {
            // The enum value is used as the spot index when looking up the local player's target
            // transform.
            UnityEngine.Transform targetTransform = ViewElementProvider.GetTargetTransform(GameModel.LocalPlayerId, (int)index);
            AnimateCardToPosition(card, targetTransform.position);
        }

        private void AnimateCardToPosition(ViewObject card, UnityEngine.Vector3 position)
        {
            UnityEngine.GameObject targetObject = card.GetGameObject();
            LTDescr tween = TweenFactory.Move(targetObject, position, /* time */ 0.25f);
            tween.tweenType = LeanTweenType.easeOutCubic;
            tween.onCompleteObject += HandleTweenComplete;
            // Passing the tween as its own completion parameter lets HandleTweenComplete remove
            // exactly that tween from RunningTweens.
            tween.onCompleteParam = tween;

            RunningTweens.Add(tween);
        }

        private void HandleTweenComplete(object tween)
        {
            RunningTweens.Remove(tween as LTDescr);
        }

        public void CancelRunningTweens()
        {
            foreach (LTDescr tween in RunningTweens)
            {
                tween.cancel();
            }
            // Clearing afterwards empties the list whether or not cancelled tweens report
            // completion.
            RunningTweens.Clear();
        }

        private void ReturnCardsToPreviousPositions()
        {
            AnimateCardsToPosition(LaneUIPosition.BackSpot);
        }

        private void RemoveViewListeners()
        {
            View.HoverState.ExitLane.RemoveListener(HandleExitLane);
            View.HoverState.EnterBackSpot.RemoveListener(HandleEnterBackSpot);
            View.HoverState.ExitBackSpot.RemoveListener(HandleExitBackSpot);
            View.HoverState.EnterFrontSpot.RemoveListener(HandleEnterFrontSpot);
            View.HoverState.ExitFrontSpot.RemoveListener(HandleExitFrontSpot);
        }
    }
}
