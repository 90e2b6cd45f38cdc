/*
 * Rank-based PvP tier lookup. PvpTierConfig holds one tier's star rules and the rank where it
 * starts. PvpRankConfig scans its list for the tier a rank falls in. The index, max-tier and
 * next-tier queries all build on that lookup, so an empty list throws MissingPvpRankDataException
 * from every public method.
 */
using System.Collections.Generic;

namespace BravoNor.Core.Data
{
    public class PvpTierConfig
    {
        public int achievedAtRank;
        public int starsPerWin;
        public int starsPerLoss;
        public int rankUpStars;
        public int streakBonus;
    }

    public class PvpRankConfig
    {
        readonly List<PvpTierConfig> Tiers;

        public PvpRankConfig(List<PvpTierConfig> tiers) => Tiers = tiers;

        public virtual PvpTierConfig GetTierConfig(int rank)
        {
            if (Tiers.Count == 0)
            {
                throw new MissingPvpRankDataException();
            }

            return FindTierForRank(rank);
        }

        /// <summary>
        /// Assumes tiers ascend by achievedAtRank and stops at the first tier above rank. With
        /// starts 0, 5, 10 and rank 7, index 1 matches and index 2 returns it. Tiers[0] is the
        /// fallback even when rank is below its start.
        /// </summary>
        PvpTierConfig FindTierForRank(int rank)
        {
            var tier = Tiers[0];

            for (var i = 1; i < Tiers.Count; i++)
            {
                if (Tiers[i].achievedAtRank <= rank)
                {
                    tier = Tiers[i];
                }
                else
                {
                    return tier;
                }
            }

            return tier;
        }

        public virtual int GetTierIndex(int rank)
        {
            var tier = GetTierConfig(rank);
            // PvpTierConfig doesn't override Equals, so IndexOf matches by reference against the
            // instance just found.
            return Tiers.IndexOf(tier);
        }

        public virtual bool IsMaxTier(int rank)
        {
            return GetTierIndex(rank) == Tiers.Count - 1;
        }

        /// <summary>
        /// At the last tier there is nothing above, so the current tier itself is returned.
        /// </summary>
        public virtual PvpTierConfig GetNextTierConfig(int rank)
        {
            var index = GetTierIndex(rank);
            if (index >= Tiers.Count - 1)
            {
                return Tiers[index];
            }
            
            return Tiers[index + 1];
        }
    }

    public class MissingPvpRankDataException : System.Exception
    {
        public MissingPvpRankDataException() : base("No Tier data in pvp rank config")
        {
        }
    }
}
