/*
 * Inspector-set event that exports a TelemetryConfig. The funnel event enum is stored as an int
 * EventId. The turn number, card guid, record type and trigger type fill the trigger config that
 * decides which game records fire the event.
 */
using System;
using JetBrains.Annotations;
using BravoNor.CopernicusEvents;
using BravoNor.Engine;
using UnityEngine;
using BravoNor.Utilities;
using BravoNor.Core.Data;

namespace BravoNor.Game
{
    [AddComponentMenu("Game Event - Telemetry")]
    public class TelemetryEventComponent : GameEventDataComponent
    {
        public CopernicusFunnelEventsVersionThree Event;

        public RecordType RecordType;

        public GameEventTriggerType TriggerType;

        public int TurnNumber;

        public string CardId;

        public int CardGuid;

        public override GameEventConfig ToGameEventConfig(string nodeId)
        {
            TelemetryConfig config = new TelemetryConfig
            {
                EventId = (int)Event
            };
            // A new TelemetryConfig must already hold a TriggerConfig, because it is written into
            // here without being created.
            config.TriggerConfig.TurnNumber = this.TurnNumber;
            config.TriggerConfig.CardId = this.CardGuid;
            config.TriggerConfig.RecordType = this.RecordType;
            config.TriggerConfig.Type = this.TriggerType;

            return config;
        }

        public override void GenerateLocalizedStrings(LocalizedStringWriter writer, string nodeId)
        {
        }
    }
}
