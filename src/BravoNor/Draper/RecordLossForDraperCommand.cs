/*
 * Records a loss on whichever consecutive win/loss updater the factory returns, so the PvE or PvP
 * streak is updated.
 */
using BravoNor.Application;

namespace BravoNor.Draper
{
    public class RecordLossForDraperCommand : HeroesCommand
    {
        [Inject]
        public ConsecutiveWinLossUpdaterFactory ConsecutiveWinLossUpdaterFactory { private get; set; }

        public override void Execute()
        {
            var consecutiveWinLossUpdater = ConsecutiveWinLossUpdaterFactory.CreateConsecutiveWinLossUpdater();
            consecutiveWinLossUpdater.RecordLoss();
        }
    }
}
