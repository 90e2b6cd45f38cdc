/*
 * Turns a block record into one combat animation group. The first attack sequence is added before
 * the other attack sequences, and the whole group then goes into the effect queue as a single
 * animation.
 */
using BravoNor.Engine.Records;

namespace BravoNor.Game
{
    public class BlockRecordProcessor
    {
        [Inject]
        public EffectAnimationFactory EffectAnimationFactory { private get; set; }

        [Inject]
        public EffectAnimationQueue AnimationQueue { private get; set; }

        [Inject]
        public CombatAnimationSequenceFactory CombatAnimationFactory { private get; set; }

        public virtual void ProcessRecord(BlockRecord record)
        {
            EffectAnimationGroup group = EffectAnimationFactory.CreateEffectAnimation<EffectAnimationGroup>();
            CombatAnimationFactory.AddFirstAttackSequence(record, group);
            CombatAnimationFactory.AddOtherAttackSequences(record, group);

            AnimationQueue.AddAnimation(group);
        }
    }
}
