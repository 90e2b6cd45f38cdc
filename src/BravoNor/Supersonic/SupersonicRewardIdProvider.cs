/*
 * Maps a placement name to its reward name by asking the injected client for that placement's
 * info.
 */
namespace BravoNor.Supersonic
{
	public class SupersonicRewardIdProvider : IRewardIdProvider
	{
		[Inject]
		public ISupersonicClient SupersonicClient { private get; set; }
		
		public string GetRewardIdForPlacement(string placementName)
		{
			return SupersonicClient.GetPlacementInfo(placementName).getRewardName();
		}
	}
}
