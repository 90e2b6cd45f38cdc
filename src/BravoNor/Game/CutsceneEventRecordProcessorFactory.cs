/*
 * Builds cutscene record processors. It takes a processor from the injection binder so its
 * dependencies are injected, then gives it the event config and a trigger created from that
 * config's trigger settings.
 */
using BravoNor.Core.Data;
using strange.extensions.injector.api;

namespace BravoNor.Game
{
    public class CutsceneEventRecordProcessorFactory : GameEventRecordProcessorFactory
    {
    	[Inject]
    	public IInjectionBinder Binder { private get; set; }

    	[Inject]
    	public GameEventTriggerFactory TriggerFactory { private get; set; }
    	
    	public virtual RecordProcessor CreateProcessor(GameEventConfig config)
    	{
    		var processor = Binder.GetInstance<CutsceneEventRecordProcessor>();

            // The cast throws InvalidCastException if a config of another type is passed.
            processor.Config = (CutsceneEventConfig) config;
    		processor.Trigger = TriggerFactory.CreateTrigger(config.GetTriggerConfig());
    		
    		return processor;
    	}
    }
}
