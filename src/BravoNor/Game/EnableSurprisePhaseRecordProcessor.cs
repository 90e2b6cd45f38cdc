/*
 * Watches game records and queues an EnableSurprisePhaseAnimation carrying Config.Enabled when the
 * trigger fires. Config and Trigger are plain fields, so they must be assigned, as the factory
 * does, before any record is processed.
 */
using BravoNor.Core.Data;
using BravoNor.Engine;

namespace BravoNor.Game
{
    public class EnableSurprisePhaseRecordProcessor : RecordProcessor
    {
        public EnableSurprisePhaseConfig Config;
        public GameEventTrigger Trigger;
        
        [Inject]
        public EffectAnimationFactory AnimationFactory { private get; set; }
        [Inject]
        public EffectAnimationQueue AnimationQueue { private get; set; }

        public void ProcessRecord(Record record)
        {
            if (Trigger.ShouldTrigger(record))
            {
                AddAnimation();
                
                // The trigger is told that it fired only after the animation has been queued.
                Trigger.HandleWasTriggered();
            }
        }
        
        private void AddAnimation()
        {
            var animation = AnimationFactory.CreateEffectAnimation<EnableSurprisePhaseAnimation>();
            animation.Enabled = Config.Enabled;
            AnimationQueue.AddAnimation(animation);
        }

        /// <summary>
        /// Record-type filtering is left entirely to the trigger.
        /// </summary>
        public bool ProcessesType(RecordType type) {
            return Trigger.IsInterestedInThis(type);
        }
    }
}
