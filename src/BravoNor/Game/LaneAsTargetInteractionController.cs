/*
 * Interaction controller for a lane that is itself the target. Start and Stop only toggle the
 * valid-target overlay on the view, and every position maps to the front spot.
 */
namespace BravoNor.Game {

	using UnityEngine;

	public class LaneAsTargetInteractionController : LaneInteractionController
    {
	        private LaneViewComponent View; 

	        public LaneAsTargetInteractionController() {}

			public void SetView( LaneViewComponent view ) {
				this.View = view;
			}

			public void SetOverlayController( LaneCombatOverlayController controller ) {}

			public void SetHighlightProvider( LaneViewElementProvider viewElementProvider ) {}

			/// <summary>
			/// SetView must be called before Start or Stop, because both use View.
			/// </summary>
			public void Start() {
			    this.View.SetValidTargetOverlay(true);
			}

			public void Stop() {
			    this.View.SetValidTargetOverlay(false);
			}

			public void Cancel() {}

			public LaneUIPosition GetOrderAt( Vector2 position ) {
				// The position is ignored, so the whole lane acts as one drop spot.
				return LaneUIPosition.FrontSpot;
			}
	}
}
