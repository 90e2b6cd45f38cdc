/*
 * Record processor that queues a cutscene animation when its trigger accepts a record. The
 * cutscene gets this processor's config and starts loading its prefab before it is queued, so
 * loading begins at queue time rather than when the animation starts.
 */
using BravoNor.Core.Data;
using BravoNor.Engine;
using BravoNor.Engine.Records;

namespace BravoNor.Game
{
    public class CutsceneEventRecordProcessor : RecordProcessor
    {
        [Inject]
        public EffectAnimationFactory AnimationFactory { private get; set; }

        [Inject]
        public EffectAnimationQueue AnimationQueue { private get; set; }

        public CutsceneEventConfig Config;
    	public GameEventTrigger Trigger;

    	public void ProcessRecord(Record record)
    	{
            if (Trigger.ShouldTrigger(record))
            {
                AddAnimation();
            }
    	}

        private void AddAnimation()
        {
            var cutscene = AnimationFactory.CreateEffectAnimation<CutsceneAnimation>();
            cutscene.Config = Config;
            cutscene.PreloadPrefab();

            AnimationQueue.AddAnimation(cutscene);
        }

    	public bool ProcessesType(RecordType type)
    	{
    		// Filtering by record type is left entirely to the trigger.
    		return Trigger.IsInterestedInThis(type);
    	}
    }
}
