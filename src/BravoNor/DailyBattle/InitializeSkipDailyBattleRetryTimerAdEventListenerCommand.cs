/*
 * Runs the ad event listener's Init so that granted video rewards can clear the retry timer; Init
 * guards itself, so running this command again adds no second listener.
 */
using BravoNor.Application;

namespace BravoNor.DailyBattle
{
    public class InitializeSkipDailyBattleRetryTimerAdEventListenerCommand : HeroesCommand
    {
        [Inject]
        public SkipDailyBattleRetryTimerAdEventListener SkipDailyBattleRetryTimerAdEventListener { private get; set;}

        public override void Execute()
        {
            SkipDailyBattleRetryTimerAdEventListener.Init();
        }
    }
}
