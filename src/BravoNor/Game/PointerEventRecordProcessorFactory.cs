/*
 * Builds a PointerEventRecordProcessor from a game event config. It resolves the processor through
 * the injection binder and attaches a trigger and a dismisser made from the config's trigger and
 * dismiss sub-configs.
 */
namespace BravoNor.Game
{
	public class PointerEventRecordProcessorFactory : GameEventRecordProcessorFactory
	{
        [Inject]
        public strange.extensions.injector.api.IInjectionBinder Binder { private get; set; }
		
        [Inject]
        public GameEventTriggerFactory TriggerFactory { private get; set; }
		
		[Inject] 
		public GameEventDismisserFactory GameEventDismisserFactory { private get; set; }

        public virtual RecordProcessor CreateProcessor(BravoNor.Core.Data.GameEventConfig config)
		{
			var instance = Binder.GetInstance<PointerEventRecordProcessor>();
            // The config must be a PointerEventConfig, or the cast throws InvalidCastException.
            instance.Config = (BravoNor.Core.Data.PointerEventConfig) config;
            instance.Trigger = TriggerFactory.CreateTrigger(config.GetTriggerConfig());
			instance.Dismisser = GameEventDismisserFactory.CreateDismisser(config.GetDismissConfig());
			return instance;
		}
	}
}
