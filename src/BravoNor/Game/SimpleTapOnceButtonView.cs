using UnityEngine;

namespace BravoNor.Game
{
	/// <summary>
	/// A button on the board answered by a single tap at a point inside its collider; HandleExit
	/// plays its exit.
	/// HandleTapped plays its tapped state.
	/// </summary>
	public class SimpleTapOnceButtonView : MecanimControlledViewComponent
	{
		static readonly AnimationParameter TappedTrigger = "TappedTrigger";

		public bool Overlaps(Vector2 point)
		{
			Collider2D area = GetComponent<Collider2D>();
			return area != null && area.OverlapPoint(point);
		}

		public void HandleTapped()
		{
			SendTrigger(TappedTrigger);
		}

		public void HandleExit()
		{
			SendTrigger(AnimatorParameters.ExitTrigger);
		}
	}
}
