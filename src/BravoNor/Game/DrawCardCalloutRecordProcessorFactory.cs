/*
 * Builds a DrawCardCalloutRecordProcessor by resolving it from the injection binder, casting the
 * config to DrawCardCalloutConfig and creating its trigger from the trigger config. No dismisser
 * is created here; DrawCardCalloutAnimation makes its own from the dismiss config.
 */
namespace BravoNor.Game
{
    using BravoNor.Core.Data;
    using strange.extensions.injector.api;

    public class DrawCardCalloutRecordProcessorFactory : GameEventRecordProcessorFactory
    {
        [Inject]
        public IInjectionBinder Factory { private get; set; }

        [Inject]
        public GameEventTriggerFactory TriggerFactory { private get; set; }

        public RecordProcessor CreateProcessor(GameEventConfig config)
        {
            var processor = Factory.GetInstance<DrawCardCalloutRecordProcessor>();
            processor.Config = (DrawCardCalloutConfig)config;
            processor.Trigger = TriggerFactory.CreateTrigger(config.GetTriggerConfig());
            return processor;
        }
    }
}
