/*
 * Turns an extra-attack-cancelled record into an ExtraAttackCancelledAnimation carrying its source
 * and target ids, and queues it.
 */
using BravoNor.Engine.Records;

namespace BravoNor.Game
{
    public class ExtraAttackCancelledRecordProcessor
    {
        [Inject] public EffectAnimationQueue AnimationQueue { private get; set; }
        [Inject] public EffectAnimationFactory AnimationFactory { private get; set; }

        public void ProcessRecord(ExtraAttackCancelledRecord record)
        {
            ExtraAttackCancelledAnimation animation = AnimationFactory.CreateEffectAnimation<ExtraAttackCancelledAnimation>();
            animation.SourceId = record.SourceId;
            animation.TargetId = record.TargetId;
            AnimationQueue.AddAnimation(animation);
        }
    }
}
