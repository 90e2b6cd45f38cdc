/*
 * Simulates the ad client in the editor. Availability comes from the injected provider. Showing an
 * ad opens a fake ad screen and dispatches opened and started at once; when that screen closes, it
 * dispatches ended, closed and reward-granted, all with one fixed fake placement. The lifecycle
 * hooks do nothing, and the last requested and last rewarded placements are always that fake one.
 */
namespace BravoNor.Supersonic
{
	public class UnityEditorSupersonicClient : ISupersonicClient
	{
		[Inject]
		public VideoAdOpenedSignal VideoAdOpenedSignal { private get; set; }
		
		[Inject]
		public VideoAdStartedSignal VideoAdStartedSignal { private get; set; }
		
		[Inject]
		public VideoAdEndedSignal VideoAdEndedSignal { private get; set; }
		
		[Inject]
		public VideoAdClosedSignal VideoAdClosedSignal { private get; set; }
		
		[Inject]
		public VideoAdRewardGrantedSignal VideoAdRewardGrantedSignal { private get; set; }
		
		[Inject]
		public ShowFakeAdScreenSignal ShowFakeAdScreenSignal { private get; set; }

		[Inject]
		public FakeAdScreenClosedSignal FakeAdScreenClosedSignal { private get; set; }

		[Inject]
		public IAdAvailabilityProvider AdAvailabilityProvider { private get; set; }
		
		/// <summary>
		/// Its third argument is -1, unlike the 1 that GetPlacementInfo gives every other placement
		/// name.
		/// </summary>
		private readonly SupersonicPlacement FakeSupersonicPlacement = new SupersonicPlacement("FakePlacementName", "FakeRewardName", -1);

		public void Start()
		{
		}
		
		public bool IsRewardedVideoAvailable(string placementName)
		{
			// An ad counts as available only if the provider has fill and the placement is not
			// capped.
			return AdAvailabilityProvider.IsVideoAdFulfillmentAvailable() && !AdAvailabilityProvider.IsDailyCapReached(placementName);
		}

		public void ShowRewardedVideo(string placementName)
		{
			// Subscribing before the screen is shown means the close is not missed, and AddOnce
			// makes the handler react only to the next close.
			FakeAdScreenClosedSignal.AddOnce(OnFakeAdClosed);
			ShowFakeAdScreenSignal.Dispatch();
			
			// Opened and started fire right after the screen is requested, without waiting for
			// anything on the screen.
			VideoAdOpenedSignal.Dispatch(FakeSupersonicPlacement);
			VideoAdStartedSignal.Dispatch(FakeSupersonicPlacement);
		}

		private void OnFakeAdClosed()
		{
			// Dispatched in this order, so the ended and closed commands fire before the reward
			// signal.
			VideoAdEndedSignal.Dispatch(FakeSupersonicPlacement);
			VideoAdClosedSignal.Dispatch(FakeSupersonicPlacement);
			VideoAdRewardGrantedSignal.Dispatch(FakeSupersonicPlacement);
		}

		public void HandleApplicationPause()
		{
		}

		public void HandleApplicationResume()
		{
		}
		
		public void HandleEnabled()
		{
		}

		public void HandleDisabled()
		{
		}

		public SupersonicPlacement LastRequestedPlacement
		{
			get { return FakeSupersonicPlacement; }
		}

		public SupersonicPlacement LastRewardedPlacement
		{
			get { return FakeSupersonicPlacement; }
		}

		public SupersonicPlacement GetPlacementInfo(string placementName)
		{
			if (placementName == FakeSupersonicPlacement.getPlacementName())
			{
				return FakeSupersonicPlacement;
			}
			// Any other name gets a new placement on every call, keeping the requested name. For
			// example, "DefaultRewardedVideo" comes back with reward "UnityPlacementRewardName".
			return new SupersonicPlacement(placementName, "UnityPlacementRewardName", 1);
		}

		public string GetLastRequestedPlacementName()
		{
			if (LastRequestedPlacement == null)
			{
				return null;
			}
			return LastRequestedPlacement.getPlacementName();
		}
		
		public string GetLastRewardedPlacementName()
		{
			if (LastRewardedPlacement == null)
			{
				return null;
			}
			return LastRewardedPlacement.getPlacementName();
		}
	}
}
