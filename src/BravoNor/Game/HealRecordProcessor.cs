/*
 * Turns a heal record into an animation command through the injected factory. It builds the
 * animation for that command's required event and adds it to the effect animation queue.
 * ProcessRecord is virtual, so a subclass can replace this path.
 */
using BravoNor.Engine.Records;

namespace BravoNor.Game
{
    public class HealRecordProcessor
    {
        [Inject] public EffectAnimationQueue EffectAnimationQueue { private get; set; }
        [Inject] public AnimationEventActionFactory EventActionFactory { private get; set; }
        
        public virtual void ProcessRecord(HealRecord record)
        {
            var command = EventActionFactory.CreateCommand(record);
            var fixedDamageAnimation = command.CreateAnimationForRequiredEvent();
            EffectAnimationQueue.AddAnimation(fixedDamageAnimation);
        }
    }
}
