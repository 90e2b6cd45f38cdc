/*
 * Turns a ReturnToHandFromPlayRecord into an animation: AnimationEventActionFactory builds an
 * action from the record, and whatever animation that action creates for its required event is
 * queued.
 */
using BravoNor.Engine.Records;

namespace BravoNor.Game
{
    public class ReturnToHandFromPlayRecordProcessor
    {
        [Inject]
        public EffectAnimationQueue EffectAnimationQueue { private get; set; }

        [Inject]
        public AnimationEventActionFactory EventActionFactory { private get; set; }

        public virtual void ProcessRecord(ReturnToHandFromPlayRecord record)
        {
            var animationEventAction = EventActionFactory.CreateCommand(record);
            EffectAnimationQueue.AddAnimation(animationEventAction.CreateAnimationForRequiredEvent());
        }
    }
}
