/*
 * Command that clears highlight state. It dispatches the signals that turn off general highlights,
 * playable highlights and target tooltip hints, and resets the hovered-item tracker between the
 * second and third dispatch.
 */
using BravoNor.Application;

namespace BravoNor.Game
{
    public class DeactivateHighlightsCommand : HeroesCommand
    {
        [Inject]
        public DeactivateHighlightSignal DeactivateHighlightSignal { private get; set; }
        
        [Inject]
        public DeactivatePlayableHighlightSignal DeactivatePlayableHighlightSignal { private get; set; }
        
        [Inject]
        public DeactivateTargetToolTipHintSignal DeactivateTargetToolTipHintSignal { private get; set; }

        [Inject]
        public HoveredOverItemTracker HoveredOverItemTracker { private get; set; }
        
        public override void Execute()
        {
            DeactivateHighlightSignal.Dispatch();
            DeactivatePlayableHighlightSignal.Dispatch();
            HoveredOverItemTracker.Reset();
            DeactivateTargetToolTipHintSignal.Dispatch();
        }
    }
}
