/*
 * Binds the generic action sequencer to quest presentation states for progress animations.
 */
using BravoNor.UI;

namespace BravoNor.Quests
{
    public class QuestRollupPresentationAnimationSequencer : ActionSequencingBehaviour<QuestRollupQuestPresentationState>
    {
    }
}
