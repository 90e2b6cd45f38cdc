namespace BravoNor.DailyBattle
{
    /// <summary>
    /// Holds the cycle and battle being played, taken at battle start so the result is credited to
    /// that day even if the day rolls over mid-battle.
    /// </summary>
    public class DailyBattleSnapshotModel
    {
        // The snapshotted cycle and battle index that we're playing battle-of-the-day for.
        public string CycleId;
        public int BattleIndex;

        // If we're replaying a battle while a snapshot is in progress.
        // Return to the battle-of-the-day screen, not the collection screen, after ending the battle.
        public bool ReplayingBattle;

        // The cycle wins at the time the snapshot was taken.
        public int CycleWinsAtStart;
    }
}
