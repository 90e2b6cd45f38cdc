using UnityEngine;

namespace BravoNor.Game
{
    /// <summary>
    /// Lane controller for a lane holding none of the local player's cards: there is one place to
    /// play, so only the front highlight shows, and the combat preview follows the pointer over it.
    /// </summary>
    public class VacantLaneInteractionController : LaneInteractionController
    {
        private LaneViewComponent View;
        private LaneCombatOverlayController CombatOverlayController;
        private LaneViewElementProvider ViewElementProvider;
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
            View.HoverState.Reset();
            View.HoverState.EnterFrontSpot.AddListener(HandleEnterFrontSpot);
            View.HoverState.ExitFrontSpot.AddListener(HandleExit);
            View.HoverState.ExitLane.AddListener(HandleExit);

            ViewElementProvider.GetFrontHighlight().Show();
            HoverController.StartObservingFrontSpot();
        }

        public void Stop()
        {
            Cancel();
        }

        public void Cancel()
        {
            ViewElementProvider.GetFrontHighlight().Hide();
            HoverController.StopObservingFrontSpot();
            View.HoverState.EnterFrontSpot.RemoveListener(HandleEnterFrontSpot);
            View.HoverState.ExitFrontSpot.RemoveListener(HandleExit);
            View.HoverState.ExitLane.RemoveListener(HandleExit);
            CombatOverlayController.Hide();
        }

        /// <summary>
        /// Any point in an empty lane plays the card to its front spot.
        /// </summary>
        public LaneUIPosition GetOrderAt(Vector2 position)
        {
            return LaneUIPosition.FrontSpot;
        }

        private void HandleEnterFrontSpot()
        {
            CombatOverlayController.ShowCombatForPlayingCardAt(LaneUIPosition.FrontSpot);
        }

        private void HandleExit()
        {
            CombatOverlayController.Hide();
        }
    }
}
