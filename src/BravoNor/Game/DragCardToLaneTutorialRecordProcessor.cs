/*
 * Queues one DragCardToLaneTutorialAnimation for each record its Trigger accepts, giving it this
 * processor's Config and Dismisser. ProcessesType simply asks the trigger, so interest in a record
 * type is decided entirely by it. Config, Trigger and Dismisser are set by
 * DragCardToLaneTutorialRecordProcessorFactory.
 */
namespace BravoNor.Game
{
    using BravoNor.Core.Data;
    using BravoNor.Engine;

    public class DragCardToLaneTutorialRecordProcessor : RecordProcessor
    {
        public DragCardToLaneTutorialEventConfig Config;
        public GameEventTrigger Trigger;
        public GameEventDismisser Dismisser;

        [Inject]
        public EffectAnimationFactory AnimationFactory { private get; set; }

        [Inject]
        public EffectAnimationQueue AnimationQueue { private get; set; }

        public void ProcessRecord(Record record)
        {
            if(Trigger.ShouldTrigger(record))
            {
                AddAnimation();
            }
        }

        private void AddAnimation()
        {
            var animation = AnimationFactory.CreateEffectAnimation<DragCardToLaneTutorialAnimation>();
            // Every animation this processor creates receives the same Dismisser instance.
            animation.Dismisser = Dismisser;
            animation.Config = Config;
            AnimationQueue.AddAnimation(animation);
        }

        public bool ProcessesType(RecordType type)
        {
            return Trigger.IsInterestedInThis(type);
        }
    }
}
