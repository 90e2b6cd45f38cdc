/*
 * Clears the daily battle retry timer, but only when the current match is a PvE daily battle; PvP
 * matches and other PvE modes leave it as it is.
 */
using BravoNor.Application;
using BravoNor.PVE;

namespace BravoNor.DailyBattle
{
    public class ClearDailyBattleRetryTimerCommand : HeroesCommand
    {
        [Inject]
        public DailyBattleRetryTimer DailyBattleRetryTimer { private get; set;}

        [Inject]
        public MatchType MatchType { private get; set; }

        public override void Execute()
        {
            if (IsDailyBattleGame())
            {
                DailyBattleRetryTimer.Clear();
            }
        }

        private bool IsDailyBattleGame()
        {
            // The PvP check comes first, so the PvE mode is read only for non-PvP matches.
            return !MatchType.IsPvp() && MatchType.GetPveMode() == PveMode.DailyBattle;
        }
    }
}
