/*
 * Turns a sun gain record into a queued animation. It builds an animation event action for the
 * record, passing null as the second argument, and enqueues the animation that action creates for
 * its required event.
 */
using BravoNor.Engine;
using BravoNor.Engine.Records;

namespace BravoNor.Game
{
    public class GainSunRecordProcessor
    {
        [Inject]
        public EffectAnimationQueue AnimationQueue { private get; set; }
        
        [Inject]
        public AnimationEventActionFactory AnimationEventActionFactory { private get; set; }
        
        public void ProcessRecord(GainSunRecord record)
        {
            var animationEventAction = AnimationEventActionFactory.CreateCommand(record, null);
            AnimationQueue.AddAnimation(animationEventAction.CreateAnimationForRequiredEvent());
        }
    }
}
