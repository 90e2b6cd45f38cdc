/*
 * Drives the store's video-ad offer widget. When registered, it hides the widget if the ad feature
 * or the store-video-ads toggle is off. Otherwise it subscribes to network, availability and
 * watch-ad events and sets the widget's starting state. Pressing watch asks for the ad overview
 * screen rather than showing an ad directly.
 */
using BravoNor.Engine;
using BravoNor.Common;
using BravoNor.Social;
using strange.extensions.mediation.impl;

namespace BravoNor.Supersonic
{
	public class SupersonicVideoAdOfferMediator : Mediator
	{
		[Inject]
		public VideoAdOfferView View { private get; set; }
		[Inject]
        public ISupersonicClient SupersonicClient { private get; set; }
	    [Inject]
	    public NimbleNetwork NimbleNetwork { private get; set; }
	    [Inject]
	    public NetworkStatusObserver NetworkStatusObserver { private get; set; }
		[Inject]
		public ShowAdOverviewScreenSignal ShowAdOverviewScreenSignal { private get; set; }
		[Inject]
		public VideoAdAvailabilityChangedSignal VideoAdAvailabilityChangedSignal { private get; set; }
		[Inject]
		public ThrottleLookup ThrottleLookup { private get; set; }
		[Inject]
		public ISupersonicFeatureThrottle SupersonicFeatureThrottle { private get; set; }

		public override void OnRegister()
		{
			base.OnRegister();
			// Returning here leaves the widget hidden with no subscriptions, so it never reacts to
			// later network or availability changes.
			if (!VideoAdsAreEnabled())
			{
				View.Disable();
				return;
			}
			NetworkStatusObserver.AddListener(HandleNetworkStatusChanged);
			View.WatchAddSignal.AddListener(HandleWatchAdd);
			this.VideoAdAvailabilityChangedSignal.AddListener(HandleAdAvailabilityChanged);
			SetupView();
		}
		
		private bool VideoAdsAreEnabled()
		{
			return SupersonicFeatureThrottle.IsSupersonicEnabled() && ThrottleLookup.IsThrottleEnabled(GatsFeatureToggleKeys.StoreVideoAds);
		}

		public override void OnRemove()
		{
			NetworkStatusObserver.RemoveListener(HandleNetworkStatusChanged);
			View.WatchAddSignal.RemoveListener(HandleWatchAdd);
			this.VideoAdAvailabilityChangedSignal.RemoveListener(HandleAdAvailabilityChanged);
			base.OnRemove();
		}

		private void SetupView()
		{
			// Network is checked before availability, so an ad reported as available is still
			// shown as offline while the network is down.
			if (!NimbleNetwork.IsNetworkStatusOk())
			{
				View.ShowOffline();
			}
			else if (SupersonicClient.IsRewardedVideoAvailable("DefaultRewardedVideo"))
			{
				View.ShowAdAvailable();
			}
			else
			{
				View.ShowAdNotAvailable();
			}
		}

		/// <summary>
		/// The flag is ignored. SetupView queries network and availability again, so both handlers
		/// recompute the same three-way state from fresh values.
		/// </summary>
		private void HandleNetworkStatusChanged(bool networkAvailable)
		{
			SetupView();
		}

		private void HandleAdAvailabilityChanged(bool adAvailable)
		{
			SetupView();
		}

		private void HandleWatchAdd()
		{
			// Raises the signal bound to ShowAdOverviewScreenCommand instead of calling the
			// client.
			ShowAdOverviewScreenSignal.Dispatch();
		}
	}
}
