/*
 * Builds SuggestedActionRecordProcessor instances through the injection binder, so their injected
 * members are filled. Each processor is given its config and a trigger created from that config's
 * trigger settings.
 */
using BravoNor.Core.Data;
using strange.extensions.injector.api;

namespace BravoNor.Game
{
    public class SuggestedActionRecordProcessorFactory : GameEventRecordProcessorFactory
    {
        [Inject]
        public IInjectionBinder Factory { private get; set; }

        [Inject]
        public GameEventTriggerFactory TriggerFactory { private get; set; }

        public virtual RecordProcessor CreateProcessor(GameEventConfig config)
        {
            var processor = Factory.GetInstance<SuggestedActionRecordProcessor>();
            // The explicit cast requires the config to be a SuggestedActionTelemetryConfig; any
            // other GameEventConfig type throws InvalidCastException here.
            processor.Config = (SuggestedActionTelemetryConfig)config;
            // The trigger is built from the config's own trigger settings, so each processor gets
            // its own trigger.
            processor.Trigger = TriggerFactory.CreateTrigger(config.GetTriggerConfig());
            return processor;
        }
    }
}
