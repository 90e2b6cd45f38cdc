/*
 * Tracks consecutive PvP results in local data. A win adds one to the win streak and zeroes the
 * loss streak, and a loss does the reverse. For example, wins 0 and losses 3 become 1 and 0 after
 * a win. Both counters are written before PersistLocalData saves them.
 */
using BravoNor.LocalDataStore;

namespace BravoNor.Draper
{
    public class PvpWinLossUpdater : ConsecutiveWinLossUpdaterInterface
    {
        [Inject]
        public LocalDataProvider LocalDataProvider { private get; set; }

        public void RecordWin()
        {
            RecordConsecutivePvpWinsAndLosses(true);
        }

        public void RecordLoss()
        {
            RecordConsecutivePvpWinsAndLosses(false);
        }

        private void RecordConsecutivePvpWinsAndLosses(bool didWin)
        {
            LocalDataProvider.GetLocalData().ConsecutivePvpWins = didWin ? LocalDataProvider.GetLocalData().ConsecutivePvpWins + 1 : 0;
            LocalDataProvider.GetLocalData().ConsecutivePvpLosses = didWin ? 0 : LocalDataProvider.GetLocalData().ConsecutivePvpLosses + 1;
            LocalDataProvider.PersistLocalData();
        }
    }
}
