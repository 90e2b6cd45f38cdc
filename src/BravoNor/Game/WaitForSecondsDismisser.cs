/*
 * Dispatches DismissSignal once TimeToWait seconds pass, through a delayed call from the tween
 * factory; TimeToWait must be set before starting.
 */
using BravoNor.Utilities;

namespace BravoNor.Game
{
	public class WaitForSecondsDismisser : GameEventDismisser
	{
		public float TimeToWait;

		public WaitForSecondsDismisser ()
		{
		}

		[Inject]
		public TweenFactory TweenFactory { private get; set; }

		public override void StartWaitingForDismissal ()
		{
			TweenFactory.DelayedCall (TimeToWait, DismissSignal.Dispatch);
		}

		public override void StopWaitingForDismissal () {}
	}
}
