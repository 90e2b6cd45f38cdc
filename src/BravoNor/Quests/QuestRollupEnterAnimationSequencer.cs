/*
 * Binds the generic action sequencer to panel holders for enter animations.
 */
using BravoNor.UI;

namespace BravoNor.Quests
{
    public class QuestRollupEnterAnimationSequencer : ActionSequencingBehaviour<QuestRollupPanelHolderView>
    {
    }
}
