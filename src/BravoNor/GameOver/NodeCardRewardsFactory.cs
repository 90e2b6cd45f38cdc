/*
 * Picks card reward ids for a progression node: a list for a win and a single id for a loss.
 */
using BravoNor.Core.Data;
using System.Collections.Generic;

namespace BravoNor.GameOver
{
    public interface NodeCardRewardsFactory
    {
        List<int> CardIdsForWin(NodeConfig nodeConfig);
        int CardIdForLoss(NodeConfig nodeconfig);
    }
}
