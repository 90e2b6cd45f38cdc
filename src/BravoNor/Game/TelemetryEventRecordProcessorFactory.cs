/*
 * Builds telemetry record processors from game event configs. The processor comes from the
 * injection binder so its own injected properties are filled. It is then given the config and a
 * trigger built from the config's trigger settings.
 */
using strange.extensions.injector.api;
using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;
using BravoNor.Core.Data;

namespace BravoNor.Game
{
    public class TelemetryEventRecordProcessorFactory : GameEventRecordProcessorFactory
    {
        [Inject]
        public IInjectionBinder Binder
        {
            private get;
            set;
        }

        [Inject]
        public GameEventTriggerFactory TriggerFactory
        {
            private get;
            set;
        }

        public virtual RecordProcessor CreateProcessor(GameEventConfig config)
        {
            TelemetryEventRecordProcessor processor = this.Binder.GetInstance<TelemetryEventRecordProcessor>();
            // This cast throws InvalidCastException if the config is not a TelemetryConfig.
            processor.Config = (TelemetryConfig)config;
            processor.Trigger = this.TriggerFactory.CreateTrigger(config.GetTriggerConfig());
            return processor;
        }
    }
}
