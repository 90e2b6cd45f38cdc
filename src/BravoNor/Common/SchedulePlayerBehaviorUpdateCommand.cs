/*
 * Instead of dispatching UpdatePlayerBehaviorSignal directly, hands its Dispatch to
 * AsyncScheduler, so the dispatch runs when the scheduler runs that action.
 */
using BravoNor.Application;
using BravoNor.Game;
using BravoNor.UI;

namespace BravoNor.Common
{
    public class SchedulePlayerBehaviorUpdateCommand : HeroesCommand
    {
        [Inject]
        public AsyncScheduler Scheduler { private get; set; }

        [Inject]
        public UpdatePlayerBehaviorSignal UpdatePlayerBehaviorSignal { private get; set; }

        public override void Execute()
        {
            Scheduler.ScheduleAction(UpdatePlayerBehaviorSignal.Dispatch);
        }
    }
}
