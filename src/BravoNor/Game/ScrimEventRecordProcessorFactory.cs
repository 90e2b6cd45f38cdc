/*
 * Gets a scrim record processor from the injection binder, then fills it with the event config and
 * a trigger built from that config's trigger settings.
 */
using strange.extensions.injector.api;

namespace BravoNor.Game
{
    public class ScrimEventRecordProcessorFactory : GameEventRecordProcessorFactory
    {
        [Inject]
        public IInjectionBinder Binder { private get; set; }
        
        [Inject]
        public GameEventTriggerFactory TriggerFactory { private get; set; }

        public RecordProcessor CreateProcessor(BravoNor.Core.Data.GameEventConfig config)
        {
            ScrimEventRecordProcessor processor = Binder.GetInstance<ScrimEventRecordProcessor>();
            // The cast requires the config to be a ScrimConfig; any other config type throws
            // InvalidCastException here.
            processor.Config = (BravoNor.Core.Data.ScrimConfig)config;
            processor.Trigger = TriggerFactory.CreateTrigger(config.GetTriggerConfig());
            return processor;
        }
    }
}
