/*
 * Forwards a focus-gained notice to the UI behavior tracker, which restarts its timer only while
 * tracking.
 */
using BravoNor.Application;

namespace BravoNor.CopernicusEvents
{
    public class UIBehaviorHandleFocusGainedCommand : HeroesCommand
    {
        [Inject] public UIBehaviorProgressTracker UIBehaviorProgressTracker { private get; set; }

        public override void Execute()
        {
            UIBehaviorProgressTracker.HandleFocusGained();
        }
    }
}
