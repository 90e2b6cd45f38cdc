/*
 * Turns each ModifySunCostRecord into a ModifySunCostAnimation, copies over the target card id and
 * cost delta, and appends it to the shared effect animation queue; nothing plays here.
 */
using BravoNor.Engine.Records;

namespace BravoNor.Game
{
    public class ModifySunCostRecordProcessor
    {
        [Inject]
        public EffectAnimationQueue EffectAnimationQueue { private get; set; }
        
        [Inject]
        public EffectAnimationFactory AnimationFactory { private get; set; }

        public virtual void ProcessRecord (ModifySunCostRecord record)
        {
            ModifySunCostAnimation animation = AnimationFactory.CreateEffectAnimation<ModifySunCostAnimation>();
            animation.CardId = record.TargetId;
            animation.SunCostDelta = record.SunCostDelta;
            this.EffectAnimationQueue.AddAnimation(animation);
        }
    }
}
