/*
 * Handles an age change by dispatching the parameterless AgeGateSelectionCompleteSignal, so the
 * listeners of that signal run; no data is passed along.
 */
using strange.extensions.command.impl;

namespace IxlaRia
{
    public class SocialGamePlayerAgeChangedCommand : Command
    {
        [Inject]
        public AgeGateSelectionCompleteSignal AgeGateSelectionCompleteSignal { private get; set; }
    
        public override void Execute()
        {
            AgeGateSelectionCompleteSignal.Dispatch();
        }
    }
}
