using strange.extensions.mediation.impl;

namespace BravoNor.Game
{
	/// <summary>
	/// Keeps each tutorial message known to the tracker for as long as it is on the board.
	/// </summary>
	public class FTUEMessageViewComponentMediator : Mediator
	{
		[Inject]
		public FTUEMessageViewComponent View { private get; set; }

		[Inject]
		public FTUEMessageTracker Tracker { private get; set; }

		public override void OnRegister()
		{
			Tracker.Track(this);
		}

		public override void OnRemove()
		{
			Tracker.StopTracking(this);
		}

		public bool IsVisible()
		{
			return !View.IsHidden();
		}
	}
}
