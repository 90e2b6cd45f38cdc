/*
 * Completes the GameStarts funnel step. The tracker ignores this if that step, or a later one, is
 * already recorded.
 */
using BravoNor.Application;
using BravoNor.CopernicusEvents;

namespace BravoNor.Progression
{
    public class CompleteGameStartsFunnelEvent : TimedCommand
    {
        [Inject]
        public FunnelProgressTracker FunnelProgressTracker { private get; set; }

        protected override void OnExecute()
        {
            FunnelProgressTracker.CompleteEvent(CopernicusFunnelEventsVersionThree.GameStarts);
        }
    }
}
