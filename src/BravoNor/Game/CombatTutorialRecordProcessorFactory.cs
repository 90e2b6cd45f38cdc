/*
 * Creates a CombatTutorialRecordProcessor through the injection binder, so its injected properties
 * are filled, then hands it the config cast to CombatTutorialConfig. A config of any other type
 * makes the cast throw InvalidCastException.
 */
namespace BravoNor.Game
{
    using Core.Data;
    using strange.extensions.injector.api;

    public class CombatTutorialRecordProcessorFactory : GameEventRecordProcessorFactory
    {
        [Inject]
        public IInjectionBinder Binder { private get; set; }

        public RecordProcessor CreateProcessor(GameEventConfig config)
        {
            var processor = Binder.GetInstance<CombatTutorialRecordProcessor>();
            processor.Config = (CombatTutorialConfig) config;
            return processor;
        }

    }
}
