/*
 * Creates an FTUEMessageRecordProcessor through the injection binder, so its injected factory and
 * queue are filled. It then attaches the config and a trigger and dismisser built from that
 * config's sub-configs.
 */
using BravoNor.Core.Data;
using strange.extensions.injector.api;

namespace BravoNor.Game
{
    public class FTUEMessageRecordProcessorFactory : GameEventRecordProcessorFactory
    {
        [Inject] public IInjectionBinder Binder { private get; set; }
        [Inject] public GameEventTriggerFactory TriggerFactory { private get; set; }
        [Inject] public GameEventDismisserFactory DismisserFactory { private get; set; }

        public virtual RecordProcessor CreateProcessor(GameEventConfig config)
        {
            FTUEMessageRecordProcessor processor = Binder.GetInstance<FTUEMessageRecordProcessor>();
            // The cast throws InvalidCastException for any config that is not a
            // MessageEventConfig.
            processor.Config = (MessageEventConfig)config;
            processor.Trigger = TriggerFactory.CreateTrigger(config.GetTriggerConfig());
            processor.Dismisser = DismisserFactory.CreateDismisser(config.GetDismissConfig());
            return processor;
        }
    }
}
