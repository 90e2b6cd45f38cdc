/*
 * Starts the UI progress tracker and then the UI transition tracker by calling Initialize on each,
 * in that order, when the command runs.
 */
namespace BravoNor.CopernicusEvents
{
    using Application;
    public class InitializeUIBehaviorTrackersCommand : TimedCommand
    {
        [Inject]
        public UIBehaviorProgressTracker UIBehaviorProgressTracker { private get; set; }
        [Inject]
        public UIBehaviorTransitionTracker UIBehaviorTransitionTracker { private get; set; }

        protected override void OnExecute()
        {
            UIBehaviorProgressTracker.Initialize();
            UIBehaviorTransitionTracker.Initialize();
        }
    }
}
