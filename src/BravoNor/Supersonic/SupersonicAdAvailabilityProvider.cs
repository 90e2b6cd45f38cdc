/*
 * Answers whether a rewarded video can be shown and whether a placement has hit its daily cap by
 * asking the SDK's static agent on every call.
 */
namespace BravoNor.Supersonic
{
	public class SupersonicAdAvailabilityProvider : IAdAvailabilityProvider
	{
		public bool IsVideoAdFulfillmentAvailable() { return global::Supersonic.Agent.isRewardedVideoAvailable(); }

		public bool IsDailyCapReached(string placementName) { return global::Supersonic.Agent.isRewardedVideoPlacementCapped(placementName); }
	}
}
