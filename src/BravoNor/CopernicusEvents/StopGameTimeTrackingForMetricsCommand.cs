/*
 * A command that only calls StopTracking on the injected game time tracker, which holds all the
 * timing state.
 */
using BravoNor.Application;

namespace BravoNor.CopernicusEvents
{
    public class StopGameTimeTrackingForMetricsCommand : HeroesCommand
    {
        [Inject]
        public ICopernicusGameTimeTracker GameTimeTracker { private get; set; }

        public override void Execute()
        {
            GameTimeTracker.StopTracking();
        }
    }
}
