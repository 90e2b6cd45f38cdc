using BravoNor.Engine.Records;

namespace BravoNor.Game
{
    /// <summary>
    /// Processes a SetStatRecord by culminating a record processor factory to create the appropriate
    /// SetStatEffectAnimation and submit it to the queue. This processor will always create a 
    /// SetStatEffectAnimation and the logic of what will happen in that event (if anything) is determined by
    /// the game events being received.
    /// </summary>
    public class SetStatRecordProcessor
    {
        /// <summary>
        /// Every SetStatRecord goes through the event-driven path and is always queued as an
        /// animation.
        /// </summary>
        [Inject]
        public EffectAnimationQueue AnimationQueue { private get; set; }

        [Inject]
        public AnimationEventActionFactory AnimationEventActionFactory { private get; set; }

        public void ProcessRecord(SetStatRecord record)
        {
            // SetStat always uses the animation event driven workflow, it doesn't have a 0-delay counterpart,
            // so the factory can just pass null for the 0-delay command
            AnimationEventAction animationEventAction = AnimationEventActionFactory.CreateCommand(record, null);
            // Queues the animation for the required event; which animation that is depends on the
            // received events.
            AnimationQueue.AddAnimation(animationEventAction.CreateAnimationForRequiredEvent());
        }
    }
}
