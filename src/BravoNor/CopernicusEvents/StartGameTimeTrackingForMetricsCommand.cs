/*
 * A command that only calls StartTracking on the injected game time tracker, which holds all the
 * timing state.
 */
using BravoNor.Application;

namespace BravoNor.CopernicusEvents
{
    public class StartGameTimeTrackingForMetricsCommand : HeroesCommand
    {
        [Inject]
        public ICopernicusGameTimeTracker GameTimeTracker { private get; set; }

        public override void Execute()
        {
            GameTimeTracker.StartTracking();
        }
    }
}
