/*
 * Holds one flag for gravestone spying: grant and removal calls set it, and CanSpyOnGravestones
 * reads it back.
 */
namespace BravoNor.Game
{
	public class GravestoneInspectionModel
	{
		bool HasGravestoneSpyAblitity;

		public void TrackGravestoneSpyWasGranted ()
		{
			HasGravestoneSpyAblitity = true;
		}

		public void TrackGravestoneSpyWasRemoved ()
		{
			HasGravestoneSpyAblitity = false;
		}

		public bool CanSpyOnGravestones ()
		{
			return HasGravestoneSpyAblitity;
		}
	}
}
