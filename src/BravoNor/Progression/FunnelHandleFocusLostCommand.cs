/*
 * Forwards the app's focus loss to the funnel tracker, which adds elapsed stopwatch time to the
 * stored time.
 */
using BravoNor.Application;

namespace BravoNor.Progression
{
    public class FunnelHandleFocusLostCommand : HeroesCommand
    {
        [Inject]
        public FunnelProgressTracker FunnelProgressTracker { private get; set; }

        public override void Execute()
        {
            FunnelProgressTracker.HandleFocusLost();
        }
    }
}
