/*
 * Holds a snapshot model and a flag saying whether to load from it.
 */
using BravoNor.DailyBattle;

namespace BravoNor.DailyBattle
{
    public class DailyBattleScreenContext
    {
        public bool LoadFromSnapshot;
        public DailyBattleSnapshotModel BattleSnapshot;
    }
}
