/*
 * Forwards the app's focus gain to the funnel tracker, which takes a fresh stopwatch snapshot.
 */
using BravoNor.Application;
using BravoNor.CopernicusEvents;

namespace BravoNor.Progression
{
    public class FunnelHandleFocusGainedCommand : HeroesCommand
    {
        [Inject]
        public FunnelProgressTracker FunnelProgressTracker { private get; set; }

        public override void Execute()
        {
            FunnelProgressTracker.HandleFocusGained();
        }
    }
}
