/*
 * When the match type's PvE mode is DailyBattle, adds one to today's daily battle attempt count in
 * local data and persists it straight away.
 */
using BravoNor.Application;
using BravoNor.LocalDataStore;
using BravoNor.PVE;

namespace BravoNor.CopernicusEvents
{
    public class RecordDailyChallengeAttemptForDraperCommand : HeroesCommand
    {
        [Inject]
        public LocalDataProvider LocalDataProvider { private get; set; }

        [Inject]
        public MatchType MatchType { private get; set; }

        public override void Execute()
        {
            if (MatchType.GetPveMode() == PveMode.DailyBattle)
            {
                LocalDataProvider.GetLocalData().NumberOfTodaysDailyBattleAttempts++;
                LocalDataProvider.PersistLocalData();
            }
        }
    }
}
