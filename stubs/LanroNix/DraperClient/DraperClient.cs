// Stands in for the maker's ad client library LanroNix.DraperClient: DraperBase, the ad service's
// client, and the native ad it hands out. A plain stand-in: there is no ad server, so no placement
// is served unless a test's own call (DraperBase.OfferPlacement) puts one up: the next GetAds for
// that placement then answers with one native ad carrying the payload offered, as the ad server
// hands out a placement's content. Otherwise GetAds answers an empty queue; Load answers false and
// Show reports a failed show, each with its ad event.
using System;
using System.Collections.Generic;
using PopCap.DraperClient.DraperBase;

namespace LanroNix.DraperClient
{
	// clickHappened is true when the player clicked the ad.
	public delegate void ShowCompletedDelegate(bool clickHappened);

	public class DraperNativeUnityAd
	{
		private readonly string payload;

		public string installTrackUrl;

		public DraperNativeUnityAd(string payload, string installTrackUrl)
		{
			this.payload = payload;
			this.installTrackUrl = installTrackUrl;
		}

		public string GetPayload()
		{
			return payload;
		}
	}

	public class DraperBase
	{
		private string lastPlacement;

		// The placements put up for the ad server to serve, by name: each ad's payload.
		private static readonly Dictionary<string, string> OfferedPlacements = new Dictionary<string, string>();

		public event Action<DraperAdEvent> AdEvents;

		// A test's own call: the ad server serves the placement, once, as one ad with this payload.
		public static void OfferPlacement(string placementName, string payload)
		{
			lock (OfferedPlacements)
			{
				OfferedPlacements[placementName] = payload;
			}
		}

		public void GetAds(string placementName, Dictionary<string, string> attributes, Action<Queue<DraperNativeUnityAd>> onCompletion)
		{
			var ads = new Queue<DraperNativeUnityAd>();
			lock (OfferedPlacements)
			{
				string payload;
				if (placementName != null && OfferedPlacements.TryGetValue(placementName, out payload))
				{
					OfferedPlacements.Remove(placementName);
					ads.Enqueue(new DraperNativeUnityAd(payload, null));
				}
			}
			Raise(ads.Count > 0 ? DraperAdEventType.AVAILABLE : DraperAdEventType.NOT_AVAILABLE, placementName);
			onCompletion(ads);
		}

		public void Load(string placementName, Dictionary<string, string> attributes, Action<bool> hasLoadedCallback, int timeoutSeconds)
		{
			lastPlacement = placementName;
			Raise(DraperAdEventType.NOT_AVAILABLE, placementName);
			hasLoadedCallback(false);
		}

		public void Show(ShowCompletedDelegate showCompletedDelegate)
		{
			Raise(DraperAdEventType.SHOW_FAILED, lastPlacement);
			showCompletedDelegate(false);
		}

		private void Raise(DraperAdEventType type, string placement)
		{
			Action<DraperAdEvent> handlers = AdEvents;
			if (handlers != null)
			{
				handlers(new DraperAdEvent(type, placement, null, TimeSpan.Zero));
			}
		}
	}
}
