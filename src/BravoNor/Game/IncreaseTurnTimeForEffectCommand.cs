/*
 * Extends the turn timer on top of the timer stack by the configured effect extension time. When
 * Peek gives null, nothing changes. Only the topmost timer is extended; timers below it keep their
 * time.
 */
using BravoNor.Core.Data;
using BravoNor.Application;

namespace BravoNor.Game
{
    public class IncreaseTurnTimeForEffectCommand : HeroesCommand
    {
        [Inject]
        public TurnTimerStack TurnTimers { private get; set; }

        [Inject]
        public TurnTimerConfigService TimerConfigService { private get; set; }

        public override void Execute()
        {
            TurnTimer turnTimer = TurnTimers.Peek();
            if (turnTimer != null)
            {
                IncreaseTurnTime(turnTimer);
            }
        }

        private void IncreaseTurnTime(TurnTimer turnTimer)
        {
            TurnTimerConfig timerConfig = TimerConfigService.GetConfig();
            turnTimer.IncreaseTime(timerConfig.EffectExtensionTime);
        }
    }
}
