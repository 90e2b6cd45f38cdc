/*
 * Reads card rewards for a progression node from the reward pack named in the node's post-game
 * config. A win yields the pack's whole reward list; a loss yields only the first card id.
 */
using System.Collections.Generic;
using BravoNor.Application;
using BravoNor.Core.Data;

namespace BravoNor.GameOver
{
    public class PostGameConfigCardsNodeCardsRewardsFactory : NodeCardRewardsFactory
    {
        [Inject]
        public PackDataModel PackDataModel { private get; set; }

        public List<int> CardIdsForWin(NodeConfig nodeConfig)
        {
            return PackDataModel.GetRewards(nodeConfig.PostGameConfig.RewardPackId);
        }

        public int CardIdForLoss(NodeConfig nodeConfig)
        {
            List<int> cardIdsForWin = PackDataModel.GetRewards(nodeConfig.PostGameConfig.RewardPackId);
            // An empty reward list gives -1, which is the same "no card" value that
            // RewardPresentation.HasCard checks for.
            return cardIdsForWin.Count > 0 ? cardIdsForWin[0] : -1;
        }
    }
}
