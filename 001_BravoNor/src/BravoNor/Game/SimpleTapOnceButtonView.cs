using UnityEngine;

namespace BravoNor.Game
{
	/// <summary>
	/// A button on the board answered by a single tap at a point inside its collider; HandleExit
	/// plays its exit.
	/// </summary>
	public class SimpleTapOnceButtonView : MecanimControlledViewComponent
	{
		public bool Overlaps(Vector2 point)
		{
			Collider2D area = GetComponent<Collider2D>();
			return area != null && area.OverlapPoint(point);
		}

		public void HandleExit()
		{
			SendTrigger(AnimatorParameters.ExitTrigger);
		}
	}
}
