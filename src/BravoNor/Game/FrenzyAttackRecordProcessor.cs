/*
 * Turns a frenzy attack record into a tag animation. It creates an EffectTagAnimation, tags it
 * FrenzyAttack, points it at the record's TargetId entity, and enqueues it on the animation queue.
 */
using BravoNor.Engine;
using BravoNor.Engine.Records;

namespace BravoNor.Game
{
    public class FrenzyAttackRecordProcessor
    {
        [Inject]
        public EffectAnimationFactory AnimationFactory { private get; set; }
        
        [Inject]
        public EffectAnimationQueue AnimationQueue { private get; set; }
        
        public void ProcessRecord(FrenzyAttackRecord record)
        {
            var animation = AnimationFactory.CreateEffectAnimation<EffectTagAnimation>();
            animation.Data.TagType = EffectTagType.FrenzyAttack;
            animation.Data.EntityId = record.TargetId;
            AnimationQueue.AddAnimation(animation);
        }
    }
}
