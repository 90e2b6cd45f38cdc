/*
 * Record processor that starts a scrim chain when its trigger fires. ProcessesType and
 * ProcessRecord both defer to the assigned GameEventTrigger. On a match, a ScrimChainAnimation is
 * created with the configured asset paths, its prefabs are preloaded immediately, and it is
 * queued. Config and Trigger must be assigned before any records arrive.
 */
using BravoNor.Core.Data;
using BravoNor.Engine;

namespace BravoNor.Game
{
    public class ScrimEventRecordProcessor : RecordProcessor
    {
        public ScrimConfig Config;
        public GameEventTrigger Trigger;

        [Inject]
        public EffectAnimationFactory AnimationFactory { private get; set; }

        [Inject]
        public EffectAnimationQueue AnimationQueue { private get; set; }

        public void ProcessRecord(Record record)
        {
            // Each matching record creates a new chain.
            if (Trigger.ShouldTrigger(record))
            {
                CreateScrimChain();
            }
        }

        private void CreateScrimChain()
        {
            var chain = AnimationFactory.CreateEffectAnimation<ScrimChainAnimation>();
            chain.ScrimAssetPaths.AddRange(Config.ScrimAssets);
            // Preloading here instantiates the scrims when the record is processed, before the
            // queue starts the chain.
            chain.PreloadPrefab();
            AnimationQueue.AddAnimation(chain);
        }

        public bool ProcessesType(RecordType type)
        {
            return Trigger.IsInterestedInThis(type);
        }
    }
}
