/*
 * Calls PauseTracking on the injected game time tracker when the injected IsPaused flag is true,
 * and ResumeTracking when it is false. All timing state lives in the tracker, not in this command.
 */
using BravoNor.Application;

namespace BravoNor.CopernicusEvents
{
    public class PauseOrResumeGameTimeTrackingForMetricsCommand : HeroesCommand
    {
        [Inject]
        public ICopernicusGameTimeTracker GameTimeTracker { private get; set; }

        [Inject]
        public bool IsPaused { private get; set; }

        public override void Execute()
        {
            if (IsPaused)
            {
                GameTimeTracker.PauseTracking();
            }
            else
            {
                GameTimeTracker.ResumeTracking();
            }
        }
    }
}
