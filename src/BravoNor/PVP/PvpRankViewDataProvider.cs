/*
 * Builds PvpRankProfileData for a rank and star count from several sources: tier config, live or
 * previous PvP data, localized strings and three sprite providers. Current and previous profile
 * data go through the same builder, so both have the same shape. Config and Data are fetched again
 * on every access.
 */
using BravoNor.Core.Data;

namespace BravoNor.PVP
{
	public class PvpRankViewDataProvider
	{
		/// <summary>
		/// {0} is replaced by the tier index; for example, tier index 2 gives "PVP_TIER_2_NAME".
		/// </summary>
		public const string TIER_NAME_FORMAT = "PVP_TIER_{0}_NAME";
		public const string TIER_UP_LOCKEY_FORMAT = "TIERUP_{0}";
		/// <summary>
		/// The translated hint is expected to contain {0}, which GetNextRankText fills with the
		/// rank where the next tier begins.
		/// </summary>
		public const string NEXT_RANK_LOC_KEY = "PVP_NEXT_RANK_HINT";
        public const string PROGRESS_FORMAT_LOC_KEY = "PVP_STAR_PROGRESS_FORMAT";

		/// <summary>
		/// Only the frame lookup handles this value specially; the other lookups pass it straight
		/// on to the config or providers.
		/// </summary>
		public const int UNKNOWN_USER_RANK = -1;
		
		[Inject]
		public PvpRankConfigService ConfigService { private get; set; }
		
		[Inject]
		public PvpDataService DataService { private get; set; }

		[Inject]
		public Utilities.LocalizationMapper LocalizedStrings { private get; set; }

		[Inject]
		public PvpRankFrameProvider FrameProvider { private get; set; }

		[Inject]
		public PvpRankStarProvider StarProvider { private get; set; }
		
		[Inject]
		public PvpRankIconProvider RankIconProvider { private get; set; }

		public string GetTierUpString(int rank)
		{
			var tierIndex = Config.GetTierIndex(rank);
			var tierUpKey = string.Format(TIER_UP_LOCKEY_FORMAT, tierIndex);
			return LocalizedStrings.TranslateString(tierUpKey);
		}

		private string GetTierName(int rank)
		{
			var tierIndex = Config.GetTierIndex(rank);
			var nameKey = string.Format(TIER_NAME_FORMAT, tierIndex);
			return LocalizedStrings.TranslateString(nameKey);
		}

		/// <summary>
		/// Each Data access calls the data service again, so the rank and stars come from separate
		/// calls.
		/// </summary>
		private int GetCurrentStars()
		{
			return Data.Stars;
		}

		public int GetTotalStarsAtRank(int rank)
		{
			var tierConfig = Config.GetTierConfig(rank);
			return tierConfig.rankUpStars;
		}

		private int GetCurrentRank()
		{
			return Data.Rank;
		}

		private int GetStreakStars()
		{
			return Data.StreakStars;
		}

		/// <summary>
		/// Simply adds one, so 7 becomes 8. Whether that rank exists is left to the config and
		/// sprite providers.
		/// </summary>
		private int GetNextRank(int rank)
		{
			return  rank + 1;
		}
		
		private UnityEngine.Sprite GetFrameForRank(int rank)
		{
			// The unknown rank maps to frame index -1. Every other rank is first turned into its
			// tier index.
			var frameIndex = rank == UNKNOWN_USER_RANK ? -1 : Config.GetTierIndex(rank);
			return FrameProvider.GetSpriteAt(frameIndex);
		}

		public UnityEngine.Sprite GetStarForRank(int rank)
		{
			var starIndex = Config.GetTierIndex(rank);
			return StarProvider.GetSpriteAt(starIndex);
		}

		/// <summary>
		/// Icons are looked up by the rank itself, while stars and frames are looked up by tier
		/// index.
		/// </summary>
		public UnityEngine.Sprite GetIconForRank(int rank)
		{
			return RankIconProvider.GetSpriteAt(rank);
		}

		private bool IsRankInMaxTier(int rank)
		{
			return Config.IsMaxTier(rank);
		}

		private PvpRankConfig Config
		{
			get
			{
				return ConfigService.GetConfig();
			}
		}

		private Engine.Dtos.PvpData Data
		{
			get
			{
				return DataService.GetPvpData();
			}
		}
		
		private Engine.Dtos.PvpData PreviousData
		{
			get
			{
				return DataService.GetPreviousPvpData();
			}
		}

		public virtual PvpRankProfileData GetCurrentProfileData()
		{
			var currentRank = GetCurrentRank();
			var currentStars = GetCurrentStars();
			
			var data = BuildPvpRankProfileData(currentRank, currentStars);

			return data;
		}

		/// <summary>
		/// Every "next" field is computed for rank + 1. StreakStars and the progress format come
		/// from the live data and localization whatever rank is passed, including when building the
		/// previous profile.
		/// </summary>
		public PvpRankProfileData BuildPvpRankProfileData(int rank, int stars)
		{
			var nextRank = GetNextRank(rank);
			var data = new PvpRankProfileData()
			{
				CurrentRank = rank,
				IsMaxTier = IsRankInMaxTier(rank),
				CurrentStars = stars,
				TotalStarsInRank = GetTotalStarsAtRank(rank),
				TierName = GetTierName(rank),
				NextTierName = GetTierName(nextRank),
				NextRank = nextRank,
				StarForRankSprite = GetStarForRank(rank),
				StarForNextRankSprite = GetStarForRank(nextRank),
				FrameForRankSprite = GetFrameForRank(rank),
				FrameForNextRankSprite = GetFrameForRank(nextRank),
				IconForRankSprite = GetIconForRank(rank),
				IconForNextRankSprite = GetIconForRank(nextRank),
				StreakStars = GetStreakStars(),
                ProgressFormat = LocalizedStrings.TranslateString(PROGRESS_FORMAT_LOC_KEY),
				NextRankText = GetNextRankText(rank)
			};

			return data;
		}

        /// <summary>
        /// Looks up the rank at which the next tier begins and puts it into the translated hint.
        /// </summary>
        private string GetNextRankText(int currentRank)
        {
            int nextTierRank = GetNextTierRank(currentRank);

            string notTranslated = LocalizedStrings.TranslateString(NEXT_RANK_LOC_KEY);
            return string.Format(notTranslated, nextTierRank);
        }

        public virtual PvpRankProfileData GetPreviousProfileData()
		{
			var previousRank = PreviousData.Rank;
			var previousStars = PreviousData.Stars;
			
			var data = BuildPvpRankProfileData(previousRank, previousStars);

			return data;
		}

        /// <summary>
        /// Takes achievedAtRank from the config entry of the tier after the one containing the
        /// given rank.
        /// </summary>
        public int GetNextTierRank(int rank)
        {
			var tierConfig = Config.GetNextTierConfig(rank);
            return tierConfig.achievedAtRank;
        }
    }
}
