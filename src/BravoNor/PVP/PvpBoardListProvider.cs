/*
 * Returns the list of PvP board configs.
 */
using System.Collections.Generic;

namespace BravoNor.PVP
{
    public interface PvpBoardListProvider
    {
        List<PvpBoardConfig> GetBoardNames();
    }
}
