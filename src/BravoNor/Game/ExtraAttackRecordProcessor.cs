/*
 * Turns an extra-attack record into an ExtraAttack effect tag on the record's target. The record's
 * source id is not used.
 */
using BravoNor.Engine.Records;

namespace BravoNor.Game
{
    public class ExtraAttackRecordProcessor
    {
        [Inject] public EffectAnimationFactory AnimationFactory { private get; set; }
        [Inject] public EffectAnimationQueue AnimationQueue { private get; set; }

        public void ProcessRecord(ExtraAttackRecord record)
        {
            EffectTagAnimation animation = AnimationFactory.CreateEffectAnimation<EffectTagAnimation>();
            animation.Data.TagType = Engine.EffectTagType.ExtraAttack;
            animation.Data.EntityId = record.TargetId;
            AnimationQueue.AddAnimation(animation);
        }
    }
}
