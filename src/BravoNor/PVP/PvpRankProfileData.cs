using System;
using UnityEngine;

namespace BravoNor.PVP
{
	/// <summary>
	/// A serializable bag holding everything a rank display needs for the current and next rank.
	/// PvpRankViewDataProvider fills it, and PvpRankProgressView changes CurrentStars and
	/// CurrentRank in place while it animates.
	/// </summary>
	[Serializable()]
	public class PvpRankProfileData
	{
		/// <summary>
		/// A value of -1 marks an unknown user; PvpProfileView hides the star for it.
		/// </summary>
		public int CurrentRank;
		public bool IsMaxTier;
		public int CurrentStars;
		public int TotalStarsInRank;
		public string TierName;
		public string NextTierName;
		/// <summary>
		/// Starts empty instead of null, so an instance not built by the provider still shows blank
		/// hint text.
		/// </summary>
		public string NextRankText = string.Empty;
		public int NextRank;
		public Sprite StarForRankSprite;
		public Sprite StarForNextRankSprite;
		public Sprite FrameForRankSprite;
		public Sprite FrameForNextRankSprite;
		public Sprite IconForRankSprite;
		public Sprite IconForNextRankSprite;
		public int StreakStars;
		/// <summary>
		/// A localized format with {0} filled by the current stars and {1} by the stars needed for
		/// the rank.
		/// </summary>
		public string ProgressFormat;
	}

	/// <summary>
	/// An immutable pairing of a star sprite, a rank number and a max-tier flag.
	/// </summary>
	public struct StarData
	{
		public readonly Sprite StarSprite;
		public readonly int RankNumber;
		public readonly bool IsMaxTier;

		public StarData(Sprite sprite, int rank, bool isMaxTier)
		{
			StarSprite = sprite;
			RankNumber = rank;
			IsMaxTier = isMaxTier;
		}
	}
}
