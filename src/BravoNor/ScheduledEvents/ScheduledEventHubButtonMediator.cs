/*
 * Drives the home-screen event button. The button is hidden when the scheduled-events throttle is
 * off or no event covers the current UTC time. Otherwise the mediator sets the label from the
 * event id and counts down to the event's end on the banner. A tap dispatches
 * ShowScheduledEventHubSignal with the current event's id.
 */
using BravoNor.Common;
using BravoNor.Engine.Utilities;
using strange.extensions.mediation.impl;

namespace BravoNor.ScheduledEvents
{
	public class ScheduledEventHubButtonMediator : Mediator
	{
		[Inject]
		public ScheduledEventHubButtonView View { private get; set; }
		[Inject]
		public ThrottleLookup ThrottleLookup { private get; set; }
		[Inject]
		public ShowScheduledEventHubSignal ShowScheduledEventHubSignal { private get; set; }
		[Inject]
		public ScheduledEventsUtility ScheduledEventsUtility { private get; set; }

		private FormattedCountDownTextUpdaterView BannerTimerUpdater;
		
		public override void OnRegister()
		{
			if (!ThrottleLookup.IsThrottleEnabled(GatsFeatureToggleKeys.ScheduledEvents))
			{
				View.gameObject.SetActive(false);
				return;
			}

			// No listener or banner is set up on either early return, so a hidden button never
			// dispatches.
			var eventConfig = ScheduledEventsUtility.GetEventConfigurationForCurrentUtcTime();
			if (eventConfig == null)
			{
				View.gameObject.SetActive(false);
				return;
			}

			View.OnButtonTappedSignal.AddListener(HandleButtonTapped);

			SetupTimerBanner();
			ConfigureButtonLabel(eventConfig);
			// EndDate is Unix seconds and is converted before it is given to the countdown.
			var eventEndTime = DateTimeUtils.UnixTimestampInSecondsToDateTime(eventConfig.EndDate);
			UpdateTimerBannerText(eventEndTime);
		}

		private void HandleButtonTapped()
		{
			// Looked up again at tap time, because the event seen at registration may have ended.
			// In that case the button hides instead of opening the hub.
			var eventConfig = ScheduledEventsUtility.GetEventConfigurationForCurrentUtcTime();
			if (eventConfig == null)
			{
				View.gameObject.SetActive(false);
				return;
			}

			ShowScheduledEventHubSignal.Dispatch(eventConfig.EventId);
		}

		private void ConfigureButtonLabel(EventConfiguration eventConfig)
		{
			View.SetLabel(ScheduledEventsUtility.GetButtonLabelKeyForEvent(eventConfig.EventId));
		}

		private void SetupTimerBanner()
		{
			// A new countdown component is added each time the mediator registers.
			BannerTimerUpdater = View.TimerBannerText.gameObject.AddComponent<FormattedCountDownTextUpdaterView>();
			BannerTimerUpdater.FormatPatternKey = View.TimerBannerFormatLocKey;
			BannerTimerUpdater.SettableText = new TextMeshProUguiSettableText(View.TimerBannerText);
		}
		
		private void UpdateTimerBannerText(System.DateTime eventEndTime)
		{
			BannerTimerUpdater.SetEndOfCountdown(eventEndTime);
		}
	}
}
