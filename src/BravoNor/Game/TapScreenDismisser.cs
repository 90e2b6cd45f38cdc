/*
 * Dismisses on the first input start that comes at least MINIMUM_TIME seconds after waiting began,
 * measured in unscaled time.
 */
using BravoNor.Application;
using BravoNor.Common;
using Signal = strange.extensions.signal.impl.Signal;

namespace BravoNor.Game
{
	public class TapScreenDismisser : GameEventDismisser
	{
		public const float MINIMUM_TIME = 1f;
		float TimeStarted;

		public TapScreenDismisser()
		{
		}

		[Inject]
		public InputNotifier InputNotifier { private get; set; }

		[Inject]
		public TimeProvider TimeProvider { private get; set; }

		public override void StartWaitingForDismissal()
		{
			TimeStarted = TimeProvider.GetUnscaledTime();
			InputNotifier.AddInputStartHandler (HandleInputStarted);
		}

		void HandleInputStarted ()
		{
			float timeSince = TimeProvider.GetUnscaledTime() - TimeStarted;
			// Earlier taps are ignored, not queued: with a start at 5.0, a tap at 5.4 does nothing
			// and a tap at 6.0 dismisses.
			if (timeSince >= MINIMUM_TIME) 
			{
				DismissSignal.Dispatch ();
			}
		}

		public override void StopWaitingForDismissal()
		{
			InputNotifier.RemoveInputStartHandler (HandleInputStarted);
		}
	}
}
