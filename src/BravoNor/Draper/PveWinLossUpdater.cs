/*
 * Tracks consecutive PvE results in local data. A win adds one to the win streak and zeroes the
 * loss streak, and a loss does the reverse. For example, wins 2 and losses 0 become 0 and 1 after
 * a loss. Both counters are written before PersistLocalData saves them.
 */
using BravoNor.LocalDataStore;

namespace BravoNor.Draper
{
    public class PveWinLossUpdater : ConsecutiveWinLossUpdaterInterface
    {
        [Inject]
        public LocalDataProvider LocalDataProvider { private get; set; }

        public void RecordWin()
        {
            RecordConsecutivePveWinsAndLosses(true);
        }

        public void RecordLoss()
        {
            RecordConsecutivePveWinsAndLosses(false);
        }

        private void RecordConsecutivePveWinsAndLosses(bool didWin)
        {
            LocalDataProvider.GetLocalData().ConsecutivePveWins = didWin ? LocalDataProvider.GetLocalData().ConsecutivePveWins + 1 : 0;
            LocalDataProvider.GetLocalData().ConsecutivePveLosses = didWin ? 0 : LocalDataProvider.GetLocalData().ConsecutivePveLosses + 1;
            LocalDataProvider.PersistLocalData();
        }
    }
}
