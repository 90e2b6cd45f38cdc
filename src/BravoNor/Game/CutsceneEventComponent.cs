/*
 * Editor component that holds the settings of a cutscene game event and converts them into a
 * CutsceneEventConfig for a node. The telemetry events are stored on the config as their integer
 * values. The trigger config receives the turn number, card GUID, trigger type and record type.
 * The component contributes no localized strings.
 */
using UnityEngine;
using BravoNor.Core.Data;
using BravoNor.Engine;
using BravoNor.CopernicusEvents;
using BravoNor.Utilities;

namespace BravoNor.Game
{
    [AddComponentMenu("Game Event - Cutscene")]
    public class CutsceneEventComponent : GameEventDataComponent
    {
        public float Delay;
        public string AssetPath;
        public GameEventTriggerType TriggerType;
        public RecordType TriggerRecordType;
        public int TurnNumber;
        public string CardId;
        public int CardGuid = 0;
        public CopernicusFunnelEventsVersionThree StartTelemetryEvent;
        public CopernicusFunnelEventsVersionThree EndTelemetryEvent;

        public override GameEventConfig ToGameEventConfig(string nodeId)
        {
            var config = new CutsceneEventConfig
            {
                TurnNumber = TurnNumber,
                AssetPath = AssetPath,
                Delay = Delay,
                StartTelemetryEvent = (int)StartTelemetryEvent,
                EndTelemetryEvent = (int)EndTelemetryEvent
            };

            config.TriggerConfig.TurnNumber = TurnNumber;
            // The trigger's card id comes from the numeric CardGuid field, which defaults to 0.
            config.TriggerConfig.CardId = CardGuid;
            config.TriggerConfig.Type = TriggerType;
            config.TriggerConfig.RecordType = TriggerRecordType;
            return config;
        }

        public override void GenerateLocalizedStrings(LocalizedStringWriter writer, string nodeId)
        {
        }
    }
}
