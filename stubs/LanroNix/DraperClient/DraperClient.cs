// Stands in for the maker's ad client library LanroNix.DraperClient: DraperBase, the ad service's
// client, and the native ad it hands out. A plain stand-in: there is no ad server, so no ad is ever
// available: Load answers false, GetAds an empty queue, Show reports a failed show, each with its
// ad event.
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

		public event Action<DraperAdEvent> AdEvents;

		public void GetAds(string placementName, Dictionary<string, string> attributes, Action<Queue<DraperNativeUnityAd>> onCompletion)
		{
			Raise(DraperAdEventType.NOT_AVAILABLE, placementName);
			onCompletion(new Queue<DraperNativeUnityAd>());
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
