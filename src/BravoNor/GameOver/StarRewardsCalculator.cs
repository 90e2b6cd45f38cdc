using BravoNor.PVP;

namespace BravoNor.GameOver
{
	/// <summary>
	/// Works out the star change of one ranked game from the rank profile before and after it.
	/// A rank up counts the stars that were still missing in the old rank plus the stars held in
	/// the new one. The streak stars of a gain are counted apart from the rest.
	/// </summary>
	public class StarRewardsCalculator : IStarRewardsCalculator
	{
		private readonly PvpRankProfileData CurrentData;

		public StarRewardsCalculator(PvpRankProfileData currentData, PvpRankProfileData previousData)
		{
			CurrentData = currentData;
			PreviousData = previousData;
		}

		public PvpRankProfileData PreviousData { get; private set; }

		public bool WillRankUp
		{
			get { return CurrentData.CurrentRank > PreviousData.CurrentRank; }
		}

		public bool WillTierUp
		{
			get { return WillRankUp && CurrentData.TierName != PreviousData.TierName; }
		}

		public int StarsToGain
		{
			get { return TotalStarChange() - StreakStarsToGain; }
		}

		public int StreakStarsToGain
		{
			get
			{
				int total = TotalStarChange();
				return total > 0 ? System.Math.Min(total, CurrentData.StreakStars) : 0;
			}
		}

		private int TotalStarChange()
		{
			if (WillRankUp)
			{
				return PreviousData.TotalStarsInRank - PreviousData.CurrentStars + CurrentData.CurrentStars;
			}
			return CurrentData.CurrentStars - PreviousData.CurrentStars;
		}
	}
}
