/*
 * Builds an EnableSurprisePhaseRecordProcessor for a game event config. The processor is resolved
 * through the injection binder so its injected members are filled in, then its config and trigger
 * are assigned.
 */
using BravoNor.Core.Data;
using strange.extensions.injector.api;

namespace BravoNor.Game
{
    public class EnableSurprisePhaseRecordProcessorFactory : GameEventRecordProcessorFactory
    {
        [Inject]
        public IInjectionBinder Binder { private get; set; }
        [Inject]
        public GameEventTriggerFactory TriggerFactory { private get; set; }

        public RecordProcessor CreateProcessor(GameEventConfig config)
        {
            var processor = Binder.GetInstance<EnableSurprisePhaseRecordProcessor>();

            // The cast throws InvalidCastException if this factory is handed any config other than
            // an EnableSurprisePhaseConfig.
            processor.Config = (EnableSurprisePhaseConfig)config;
            processor.Trigger = TriggerFactory.CreateTrigger(config.GetTriggerConfig());

            return processor;
        }
    }
}
