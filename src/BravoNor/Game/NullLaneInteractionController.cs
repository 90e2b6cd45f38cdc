/*
 * Lane interaction that does nothing, shared through the single Instance; every setter and
 * lifecycle call is empty.
 */
using UnityEngine;

namespace BravoNor.Game
{
    public class NullLaneInteractionController : LaneInteractionController
    {
        public static readonly NullLaneInteractionController Instance = new NullLaneInteractionController();

        #region LaneInteractionController implementation

        public void SetView(LaneViewComponent view) { }
        public void SetOverlayController(LaneCombatOverlayController controller) { }
        public void SetHighlightProvider(LaneViewElementProvider viewElementProvider) { }
        public void Start() { }
        public void Stop() { }
        public void Cancel() { }
        /// <summary>
        /// Any position maps to FrontSpot, never to Invalid.
        /// </summary>
        public LaneUIPosition GetOrderAt(Vector2 position)
        {
            return LaneUIPosition.FrontSpot;
        }

        #endregion
    }
}
