// Stands in for the Supersonic rewarded-video ad SDK (Supersonic.Agent, SupersonicEvents,
// SupersonicPlacement, SupersonicError, SupersonicConfig). A plain stand-in: there is no ad network,
// so initialising succeeds with no video available, no placement is known, and nothing is shown.
using System;
using System.Collections.Generic;

public class Supersonic
{
	private static readonly SupersonicAgent agent = new SupersonicAgent();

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

	public bool isRewardedVideoAvailable()
	{
		return false;
	}

	public bool isRewardedVideoPlacementCapped(string placementName)
	{
		return false;
	}

	// Null: no placement is configured without the ad network.
	public SupersonicPlacement getPlacementInfo(string placementName)
	{
		return null;
	}

	// With no video available there is nothing to show, so no ad event follows.
	public void showRewardedVideo(string placementName)
	{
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
		Action handlers = onRewardedVideoInitSuccessEvent;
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
