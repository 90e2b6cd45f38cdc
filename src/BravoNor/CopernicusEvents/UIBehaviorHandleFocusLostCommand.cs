/*
 * Forwards a focus-lost notice to the UI behavior tracker, which saves accumulated time while
 * tracking.
 */
using BravoNor.Application;

namespace BravoNor.CopernicusEvents
{
    public class UIBehaviorHandleFocusLostCommand : HeroesCommand
    {
        [Inject] public UIBehaviorProgressTracker UIBehaviorProgressTracker { private get; set; }

        public override void Execute()
        {
            UIBehaviorProgressTracker.HandleFocusLost();
        }
    }
}
