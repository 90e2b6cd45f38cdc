/*
 * Fills an animation group with the animations for a chain of attacks. The given record comes
 * first, then every later unprocessed attack record that the history filter groups with it,
 * searching from one step past the current history position. Each follow-up is marked as processed
 * right after its animation is added, which moves the search on to the next one.
 */
using BravoNor.Engine.Records;

namespace BravoNor.Game
{
    public class CombatAnimationSequenceFactory
    {
        [Inject]
        public CombatAnimationFactory CombatAnimationFactory { private get; set; }

        [Inject]
        public HistoryProcessorModel HistoryProcessorModel { private get; set; }

        [Inject]
        public HistoryFilter HistoryFilter { private get; set; }

        public virtual void AddFirstAttackSequence(EffectRecord record, EffectAnimationGroup animationGroup)
        {
            var combatAnimation = CombatAnimationFactory.CreateAnimation(record);
            animationGroup.AddAnimation(combatAnimation);
        }

        public virtual void AddOtherAttackSequences(EffectRecord record, EffectAnimationGroup animationGroup)
        {
            // The search starts just after the record currently being handled.
            int curPosition = HistoryProcessorModel.CurrentPositionInHistory + 1;
            var followingAttack = HistoryFilter.FindNextUnprocessedAttackRecordFromGroup(record, HistoryProcessorModel, curPosition);

            while(followingAttack != null)
            {
                var combatAnimation = CombatAnimationFactory.CreateAnimation(followingAttack);
                animationGroup.AddAnimation(combatAnimation);
                // Without this mark, the next lookup could return the same record and the loop
                // would not end.
                HistoryProcessorModel.MarkRecordAsProcessed(followingAttack);
                followingAttack = HistoryFilter.FindNextUnprocessedAttackRecordFromGroup(record, HistoryProcessorModel, curPosition);
            }
        }
    }
}
