// Stands in for the Supersonic rewarded-video ad SDK (Supersonic.Agent, SupersonicEvents,
// SupersonicPlacement, SupersonicError, SupersonicConfig). A plain stand-in: there is no ad network,
// so initialising succeeds with no video available and a placement carries no reward of its own.
// Only a test's own call (OfferVideo) makes one video available; shown, it plays until a test's own
// call (WatchShownVideoToEnd) watches it to the end: then, as the ad network does, the game's server
// is told of the completion (the server-to-server callback) before the video's end, reward and
// close events, and no video is left available.
using System;
using System.Collections.Generic;

public class Supersonic
{
	private static readonly SupersonicAgent agent = new SupersonicAgent();

	// The address the ad network calls on a completed video (its server-to-server callback), as
	// set for the app on the network's side; with none, no server is told.
	public static string ServerCallbackUrl;

	public static SupersonicAgent Agent
	{
		get { return agent; }
	}
}

public class SupersonicAgent
{
	private string userId;

	public void start()
	{
	}

	public void validateIntegration()
	{
	}

	public void onPause()
	{
	}

	public void onResume()
	{
	}

	public void initRewardedVideo(string appKey, string userId)
	{
		this.userId = userId;
		SupersonicEvents.RaiseRewardedVideoInitSuccess();
		SupersonicEvents.RaiseVideoAvailabilityChanged(false);
	}

	public void setDynamicUserId(string dynamicUserId)
	{
		userId = dynamicUserId;
	}

	private bool videoAvailable;

	public bool isRewardedVideoAvailable()
	{
		return videoAvailable;
	}

	// A test's own call: one video becomes available.
	public void OfferVideo()
	{
		videoAvailable = true;
		SupersonicEvents.RaiseVideoAvailabilityChanged(true);
	}

	public bool isRewardedVideoPlacementCapped(string placementName)
	{
		return false;
	}

	// Without the ad network's settings a placement names no reward of its own: one of its name.
	public SupersonicPlacement getPlacementInfo(string placementName)
	{
		return new SupersonicPlacement(placementName, placementName, 1);
	}

	private string shownPlacement;

	// With no video available nothing is shown and no ad event follows.
	public void showRewardedVideo(string placementName)
	{
		if (!videoAvailable)
		{
			return;
		}
		shownPlacement = placementName;
		SupersonicEvents.RaiseVideoShown();
	}

	// A test's own call: the video shown is watched to the end.
	public void WatchShownVideoToEnd()
	{
		if (shownPlacement == null)
		{
			return;
		}
		SupersonicPlacement placement = getPlacementInfo(shownPlacement);
		shownPlacement = null;
		videoAvailable = false;
		if (Supersonic.ServerCallbackUrl != null)
		{
			string query = "?userId=" + Uri.EscapeDataString(userId ?? "") + "&rewardName=" + Uri.EscapeDataString(placement.getRewardName()) + "&amount=" + placement.getRewardAmount();
			using (var http = new System.Net.Http.HttpClient())
			{
				http.GetAsync(Supersonic.ServerCallbackUrl + query).Result.EnsureSuccessStatusCode();
			}
		}
		SupersonicEvents.RaiseVideoWatchedToEnd(placement);
		SupersonicEvents.RaiseVideoAvailabilityChanged(false);
	}
}

public static class SupersonicEvents
{
	public static event Action onRewardedVideoInitSuccessEvent;
	public static event Action<SupersonicError> onRewardedVideoInitFailEvent;
	public static event Action onRewardedVideoAdOpenedEvent;
	public static event Action onVideoStartEvent;
	public static event Action onVideoEndEvent;
	public static event Action onRewardedVideoAdClosedEvent;
	public static event Action<SupersonicPlacement> onRewardedVideoAdRewardedEvent;
	public static event Action<bool> onVideoAvailabilityChangedEvent;

	internal static void RaiseRewardedVideoInitSuccess()
	{
		Raise(onRewardedVideoInitSuccessEvent);
	}

	internal static void RaiseVideoShown()
	{
		Raise(onRewardedVideoAdOpenedEvent);
		Raise(onVideoStartEvent);
	}

	// The order the network reports a completed video in: its end, its reward, then the close.
	internal static void RaiseVideoWatchedToEnd(SupersonicPlacement placement)
	{
		Raise(onVideoEndEvent);
		Action<SupersonicPlacement> rewarded = onRewardedVideoAdRewardedEvent;
		if (rewarded != null)
		{
			rewarded(placement);
		}
		Raise(onRewardedVideoAdClosedEvent);
	}

	private static void Raise(Action handlers)
	{
		if (handlers != null)
		{
			handlers();
		}
	}

	internal static void RaiseVideoAvailabilityChanged(bool available)
	{
		Action<bool> handlers = onVideoAvailabilityChangedEvent;
		if (handlers != null)
		{
			handlers(available);
		}
	}
}

public class SupersonicPlacement
{
	private readonly string placementName;
	private readonly string rewardName;
	private readonly int rewardAmount;

	public SupersonicPlacement(string placementName, string rewardName, int rewardAmount)
	{
		this.placementName = placementName;
		this.rewardName = rewardName;
		this.rewardAmount = rewardAmount;
	}

	public string getPlacementName()
	{
		return placementName;
	}

	public string getRewardName()
	{
		return rewardName;
	}

	public int getRewardAmount()
	{
		return rewardAmount;
	}
}

// What an init failure reports; the stand-in's init never fails.
public class SupersonicError
{
}

public class SupersonicConfig
{
	private static readonly SupersonicConfig instance = new SupersonicConfig();
	private Dictionary<string, string> rewardedVideoCustomParams = new Dictionary<string, string>();

	public static SupersonicConfig Instance
	{
		get { return instance; }
	}

	public void setRewardedVideoCustomParams(Dictionary<string, string> customParams)
	{
		rewardedVideoCustomParams = new Dictionary<string, string>(customParams);
	}
}
