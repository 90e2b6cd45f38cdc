/*
 * Adds ad-related debug menu entries, but only when the ad feature throttle allows the feature. On
 * device builds it offers four entries: show an ad, run the SDK's integration check, switch to the
 * fake reward poller, and simulate reward-polling failure. In the editor it offers a settable fake
 * ad count and the failure toggle. Each toggle reads its starting state from the injected config
 * or poller and writes changes straight back to that same object.
 */
using BravoNor.Application;
using BravoNor.Engine;
using BravoNor.Cheats;
using BravoNor.Supersonic;
using BravoNor.Utilities;
using UnityEngine;

namespace BravoNor.Supersonic
{
	public class SupersonicDebugEntrySetBuilder : DebugEntrySetBuilder
	{
		[Inject]
		public ChannelLogger ChannelLogger { private get; set; }

        [Inject]
        public ISupersonicClient SupersonicClient { private get; set; }
        
        [Inject]
		public ISupersonicFeatureThrottle SupersonicFeatureThrottle { private get; set; }
	
		[Inject]
		public IAdAvailabilityProvider AdAvailabilityProvider { private get; set; }
		
		[Inject]
		public DebugConfig DebugConfig { private get; set; }

		[Inject]
		public FakeIncentivizedAdRewardPoller FakeIncentivizedAdRewardPoller { private get; set; }
		
		public void AddEntries(DebugMenuEntrySet entrySet)
		{
			// With the feature off no entries are added, which also leaves out the editor count
			// and the failure toggle.
			if (!SupersonicFeatureThrottle.IsSupersonicEnabled())
			{
				ChannelLogger.LogVerbose("ADS", "Not adding debug entries for Supersonic because the throttle is disabled");
				return;
			}

			// The throttle has already excluded Windows and low-end devices, so outside the editor
			// the bound client is the real SDK client these entries talk to.
			if (!DefineReader.GetInstance().IsEditor())
			{
				AddShowAdEntry(entrySet);
				AddValidateIntegrationEntry(entrySet);
				AddUseFakeRewardPollerEntry(entrySet);
				AddToggleSimulateAdRewardPollingFailureEntry(entrySet);
			}
			else
			{
				// The count entry appears only when availability comes from the fake provider,
				// which the binder uses in the editor. With any other provider the entry is
				// skipped.
				FakeAdAvailabilityProvider provider = AdAvailabilityProvider as FakeAdAvailabilityProvider;
				if (provider != null)
				{
					int adCount = provider.AvailableAdCount;
					// The setter is built with bounds 0 and int.MaxValue before it forwards counts
					// to the fake provider.
					System.Action<int> updateAdCount = entrySet.CreateCappedValueSetter(0, int.MaxValue, count => provider.SetFakeAdFulfillmentAmount(count));
					entrySet.AddIntDataEntry("Ads/Set available ad count", adCount, updateAdCount);
				}
				AddToggleSimulateAdRewardPollingFailureEntry(entrySet);
			}
		}

		private void AddShowAdEntry(DebugMenuEntrySet entrySet)
		{
			entrySet.AddActionEntry("Ads/Show Ad", () =>
			{
				// Availability is checked first, so when no ad is ready the entry logs an error
				// instead of asking the client to show one.
				if (SupersonicClient.IsRewardedVideoAvailable("DefaultRewardedVideo"))
				{
					SupersonicClient.ShowRewardedVideo("DefaultRewardedVideo");
				}
				else
				{
					ChannelLogger.LogError("ADS", "Can't show ad because no ad is available.");
				}
			});
		}

		private void AddValidateIntegrationEntry(DebugMenuEntrySet entrySet)
		{
			// Passes the SDK's static validation method directly as the action, so it runs each
			// time the entry is chosen.
			entrySet.AddActionEntry("Ads/Validate Integration", global::Supersonic.Agent.validateIntegration);
		}
		
		private void AddUseFakeRewardPollerEntry(DebugMenuEntrySet entrySet)
		{
			entrySet.AddToggleEntry("Ads/Use Fake Ad Reward Poller (note: use this before entering ad screens)",
				DebugConfig.UseFakeAdRewardPoller,
				enabled => DebugConfig.UseFakeAdRewardPoller = enabled);
		}
		
		private void AddToggleSimulateAdRewardPollingFailureEntry(DebugMenuEntrySet entrySet)
		{
			entrySet.AddToggleEntry("Ads/Simulate reward polling failure",
				FakeIncentivizedAdRewardPoller.ShouldSimulateFailure,
				enabled => FakeIncentivizedAdRewardPoller.ShouldSimulateFailure = enabled);
		}
	}
}
