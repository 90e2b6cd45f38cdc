using BravoNor.GameOver;

namespace BravoNor.PVP
{
	/// <summary>
	/// A plain holder for ranked PvP reward state: the fetch state and the rank-up and tier-up
	/// rewards. Rewards count as pending only while State is FetchingData.
	/// </summary>
	public class PvpRewardsService
	{
		public PvpRewardsState State;

		public Rewards RankUpRewards;

		public Rewards TierUpRewards;

		public virtual void ClearRewards()
		{
			RankUpRewards = null;
			TierUpRewards = null;
		}

		public virtual bool IsPendingRankedPvpRewards()
        {
			return State == PvpRewardsState.FetchingData;
        }
	}
}
