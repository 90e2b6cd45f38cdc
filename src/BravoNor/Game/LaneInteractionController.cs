/*
 * Lane interaction contract. After a view, overlay controller and highlight provider are set, it
 * starts, stops or cancels, and it maps a 2D position to a lane spot.
 */
using BravoNor.Engine;
using UnityEngine;

namespace BravoNor.Game
{
	public interface LaneInteractionController
	{
		void SetView(LaneViewComponent view);

		void SetOverlayController(LaneCombatOverlayController controller);

		void SetHighlightProvider(LaneViewElementProvider viewElementProvider);

		void Start();

		void Stop();

		void Cancel();

		LaneUIPosition GetOrderAt(Vector2 position);
	}
}
