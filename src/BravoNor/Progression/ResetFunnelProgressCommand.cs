/*
 * Declares a signal with no payload and a command that, when run, resets the funnel progress
 * tracker's progress.
 */
using BravoNor.Application;

namespace BravoNor.Progression
{
    public class ResetFunnelProgressSignal : strange.extensions.signal.impl.Signal
    {
    }

    public class ResetFunnelProgressCommand : HeroesCommand
    {
        [Inject]
        public FunnelProgressTracker FunnelProgressTracker { private get; set; }

        public override void Execute()
        {
            FunnelProgressTracker.ResetProgress();
        }
    }
}
