/*
 * Builds a DragCardToLaneTutorialRecordProcessor: resolves it from the injection binder, casts the
 * config to DragCardToLaneTutorialEventConfig, and creates its trigger and dismisser from the
 * config's trigger and dismiss settings. A config of any other type makes the cast throw
 * InvalidCastException.
 */
namespace BravoNor.Game
{
    using BravoNor.Core.Data;
    using strange.extensions.injector.api;

    public class DragCardToLaneTutorialRecordProcessorFactory : GameEventRecordProcessorFactory
    {
        [Inject]
        public IInjectionBinder Binder { private get; set; }

        [Inject]
        public GameEventTriggerFactory TriggerFactory { private get; set; }

        [Inject]
        public GameEventDismisserFactory DismisserFactory { private get; set;  }

        public virtual RecordProcessor CreateProcessor(GameEventConfig config)
        {
            var processor = Binder.GetInstance<DragCardToLaneTutorialRecordProcessor>();
            processor.Config = (DragCardToLaneTutorialEventConfig)config;
            processor.Trigger = TriggerFactory.CreateTrigger(config.GetTriggerConfig());
            processor.Dismisser = DismisserFactory.CreateDismisser(config.GetDismissConfig());
            return processor;
        }
    }
}
