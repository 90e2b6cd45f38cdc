/*
 * Game event config pairing a telemetry event id with a card guid, lane type and lane order. Its
 * trigger config is readonly and always present; dismiss is null.
 */
using BravoNor.Engine.Components;

namespace BravoNor.Core.Data
{
    public class SuggestedActionTelemetryConfig : GameEventConfig
    {
        public readonly GameEventTriggerConfig TriggerConfig = new GameEventTriggerConfig();
        public int EventId;
        public int CardGuid;
        public LaneType LaneType;
        public LaneOrder LaneOrder;

        public override GameEventTriggerConfig GetTriggerConfig()
        {
            return TriggerConfig;
        }
    }
}
