/*
 * Checks each incoming record against a configured trigger. Whenever the trigger fires, it queues
 * a tutorial message animation with this processor's Config and Dismisser and then tells the
 * trigger. ProcessesType defers to the trigger's interest in the record type.
 */
using BravoNor.Core.Data;
using BravoNor.Engine;

namespace BravoNor.Game
{
    public class FTUEMessageRecordProcessor : RecordProcessor
    {
        [Inject] public EffectAnimationFactory AnimationFactory { private get; set; }
        [Inject] public EffectAnimationQueue AnimationQueue { private get; set; }

        public MessageEventConfig Config;
        public GameEventTrigger Trigger;
        /// <summary>
        /// The same dismisser instance is handed to every animation this processor queues.
        /// </summary>
        public GameEventDismisser Dismisser;

        public void ProcessRecord(Record record)
        {
            if (Trigger.ShouldTrigger(record))
            {
                // The animation is queued before HandleWasTriggered is called on the trigger.
                AddAnimation();
                Trigger.HandleWasTriggered();
            }
        }

        private void AddAnimation()
        {
            FTUEMessageAnimation animation = AnimationFactory.CreateEffectAnimation<FTUEMessageAnimation>();
            animation.Config = Config;
            animation.Dismisser = Dismisser;
            AnimationQueue.AddAnimation(animation);
        }

        public bool ProcessesType(RecordType type)
        {
            return Trigger.IsInterestedInThis(type);
        }
    }
}
