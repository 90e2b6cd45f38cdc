/*
 * Checks each incoming record and, whenever its trigger fires, queues a PointerAnimation built
 * from its config and dismisser. It then tells the trigger that it fired.
 */
using BravoNor.Core.Data;
using BravoNor.Engine;

namespace BravoNor.Game
{
	public class PointerEventRecordProcessor : RecordProcessor
	{
        public PointerEventConfig Config;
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
				CreateAnimation();
				// Reported only after the animation is queued, and again every time the trigger
				// fires.
				Trigger.HandleWasTriggered();
			}
		}
	
        private void CreateAnimation()
        {
            var instance = AnimationFactory.CreateEffectAnimation<PointerAnimation>();
			instance.Config = Config;
			instance.Dismisser = Dismisser;
            AnimationQueue.AddAnimation(instance);
        }

        /// <summary>
        /// Which record types this processor accepts is decided entirely by the trigger.
        /// </summary>
        public bool ProcessesType(RecordType type)
		{
			return Trigger.IsInterestedInThis(type);
		}
    }
}
