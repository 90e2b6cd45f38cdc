/*
 * Handles a damage record by building one animation group that holds this record's attack followed
 * by every grouped follow-up attack. The group is then queued as a single animation.
 */
using BravoNor.Engine;
using BravoNor.Engine.Records;

namespace BravoNor.Game
{
    public class DamageRecordProcessor
    {
        [Inject]
        public EffectAnimationFactory EffectAnimationFactory { private get; set; }

        [Inject]
    	public EffectAnimationQueue AnimationQueue { private get; set; }

        [Inject]
        public CombatAnimationSequenceFactory CombatAnimationFactory { private get; set; }

        public virtual void ProcessRecord(DamageRecord record)
    	{
            var animationGroup = EffectAnimationFactory.CreateEffectAnimation<EffectAnimationGroup>();

            CombatAnimationFactory.AddFirstAttackSequence(record, animationGroup);
            // Must follow the first sequence, so the group holds this record's attack before the
            // others.
            CombatAnimationFactory.AddOtherAttackSequences(record, animationGroup);

    		AnimationQueue.AddAnimation(animationGroup);
    	}
    }
}
