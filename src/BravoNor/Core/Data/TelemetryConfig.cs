/*
 * Game event config carrying a telemetry event id with a readonly trigger config; dismiss is null.
 */
namespace BravoNor.Core.Data
{
    public class TelemetryConfig : GameEventConfig
    {
        public readonly GameEventTriggerConfig TriggerConfig = new GameEventTriggerConfig();
        public int EventId;

        public override GameEventTriggerConfig GetTriggerConfig()
        {
            return TriggerConfig;
        }
    }
}
