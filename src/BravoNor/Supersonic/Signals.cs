/*
 * Declares the ad-lifecycle signals. Most of them carry an AdEventPayload. Each of those adds a
 * Dispatch overload that takes only the placement and fills in a fixed event name, so callers
 * never spell the name themselves, and those names are what the metrics command reports. The two
 * initialization signals carry nothing, and the availability signal carries a bool.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Supersonic
{
	public class VideoAdOpenedSignal : Signal<AdEventPayload>
	{
		/// <summary>
		/// The placement may be null. The metrics command then reports a null placement name.
		/// </summary>
		public void Dispatch(SupersonicPlacement placement)
		{
			Dispatch(new AdEventPayload { EventName = "Open", Placement = placement });
		}
	}

	public class VideoAdStartedSignal : Signal<AdEventPayload>
	{
		public void Dispatch(SupersonicPlacement placement)
		{
			Dispatch(new AdEventPayload { EventName = "StartAd", Placement = placement });
		}
	}

	public class VideoAdEndedSignal : Signal<AdEventPayload>
	{
		public void Dispatch(SupersonicPlacement placement)
		{
			Dispatch(new AdEventPayload { EventName = "Complete", Placement = placement });
		}
	}

	public class VideoAdClosedSignal : Signal<AdEventPayload>
	{
		public void Dispatch(SupersonicPlacement placement)
		{
			Dispatch(new AdEventPayload { EventName = "CloseAd", Placement = placement });
		}
	}

	public class VideoAdsInitializationSucceededSignal : Signal
	{
	}

	public class VideoAdsInitializationFailedSignal : Signal
	{
	}

	public class VideoAdAvailabilityChangedSignal : Signal<bool>
	{
	}

	public class VideoAdRewardGrantedSignal : Signal<AdEventPayload>
	{
		public void Dispatch(SupersonicPlacement placement)
		{
			Dispatch(new AdEventPayload { EventName = "AdRewardGranted", Placement = placement });
		}
	}

	public class AdOverviewScreenOpenedSignal : Signal<AdEventPayload>
	{
		public void Dispatch(SupersonicPlacement placement)
		{
			Dispatch(new AdEventPayload { EventName = "OpenOverview", Placement = placement });
		}
	}

	public class AdOverviewScreenClosedSignal : Signal<AdEventPayload>
	{
		public void Dispatch(SupersonicPlacement placement)
		{
			Dispatch(new AdEventPayload { EventName = "CloseOverview", Placement = placement });
		}
	}
	
	public class VideoAdErrorSignal : Signal<AdEventPayload>
	{
		/// <summary>
		/// The message is appended to a fixed prefix, so the event name varies per error. For
		/// example, "timeout" becomes "[ERROR] timeout".
		/// </summary>
		public void Dispatch(string errorMessage, SupersonicPlacement placement)
		{
			Dispatch(new AdEventPayload { EventName = "[ERROR] " + errorMessage, Placement = placement });
		}
	}
}
