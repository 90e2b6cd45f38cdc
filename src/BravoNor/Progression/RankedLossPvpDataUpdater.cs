/*
 * Applies a ranked loss locally with no server call. The rank's configured star change is added to
 * a copy of the current PvP data and floored at zero. The copy is stored, and the rewards state is
 * set to Updated with rewards cleared.
 */
using BravoNor.Core.Utilities;
using BravoNor.Engine.Utilities;
using BravoNor.PVP;

namespace BravoNor.Progression
{
    public class RankedLossPvpDataUpdater : IExecutable
    {
        [Inject]
        public PvpDataService PvpDataService { private get; set; }
        
        [Inject]
        public PvpRewardsService PvpRewardsService { private get; set; }

        [Inject]
        public TierDataProvider TierDataProvider { private get; set; }

        public void Execute()
        {
            var pvpData = CloneCurrentPvpData();
            pvpData.Stars += TierDataProvider.GetStarLossForRank(pvpData.Rank);
            // Example: 1 star plus a change of -2 gives -1, which is stored as 0.
            if (pvpData.Stars < 0)
            {
                pvpData.Stars = 0;
            }

            PvpDataService.UpdatePvpData(pvpData);
            PvpRewardsService.State = PvpRewardsState.Updated;
            PvpRewardsService.ClearRewards();
        }

        private Engine.Dtos.PvpData CloneCurrentPvpData()
        {
            var pvpData = PvpDataService.GetPvpData();
            return pvpData.Clone();
        }
    }
}
