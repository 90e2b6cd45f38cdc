/*
 * Binds the generic action sequencer to new-quest roll-ins, one item per slot.
 */
using BravoNor.UI;

namespace BravoNor.Quests
{
    public class QuestRollupNewQuestEnterAnimationSequencer : ActionSequencingBehaviour<QuestRollupPresentationController.NewQuestRollin>
    {
    }
}
