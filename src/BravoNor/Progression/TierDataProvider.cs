/*
 * Looks up how a loss changes stars at a given rank. It reads the rank config, picks the tier
 * config for that rank, and returns its starsPerLoss.
 */
using BravoNor.PVP;

namespace BravoNor.Progression
{
    public class TierDataProvider
    {
        [Inject]
        public PvpRankConfigService RankConfigService { private get; set; }

        public virtual int GetStarLossForRank(int rank)
        {
            var rankConfig = RankConfigService.GetConfig();
            var tierConfig = rankConfig.GetTierConfig(rank);

            return tierConfig.starsPerLoss;
        }
    }
}
