/*
 * Connects the boost icon view to the boost provider. When the view asks for a countdown, the
 * mediator reads the provider's next refresh time and maximum boost count and passes them back to
 * the view.
 */
using BravoNor.Common;
using BravoNor.Multiplayer.Networking;
using BravoNor.UI;
using strange.extensions.mediation.impl;

namespace BravoNor.ScheduledEvents
{
	public class ScheduledEventBoostIconMediator : Mediator
	{
		[Inject]
		public ScheduledEventBoostIconView View { private get; set; }
		[Inject]
		public ScheduledEventBoostProvider ScheduledEventBoostProvider { private get; set; }

		public override void OnRegister()
		{
			View.OnSetTimerFromCurrentEventRequestedSignal.AddListener(HandleTimerSetRequested);
		}

		public override void OnRemove()
		{
			View.OnSetTimerFromCurrentEventRequestedSignal.RemoveListener(HandleTimerSetRequested);
		}

		/// <summary>
		/// The onExpired callback is passed through unchanged, so the view can attach it to its
		/// countdown's completion.
		/// </summary>
		private void HandleTimerSetRequested(System.Action onExpired)
		{
			var nextRefreshInUtc = ScheduledEventBoostProvider.GetNextRefreshTimeUtc();
			View.SetManualTimerCountdown(nextRefreshInUtc, ScheduledEventBoostProvider.MaxBoostCount, onExpired);
		}
	}
}
