/*
 * Editor component, listed in the Add Component menu, whose inspector fields describe one
 * suggested action and the telemetry event that reports it. ToGameEventConfig copies those fields
 * into a SuggestedActionTelemetryConfig. The trigger fields fill TriggerConfig, the event id is
 * stored as its int value, and the card, lane order and lane type become the suggestion that
 * SuggestedActionListener compares against.
 */
using BravoNor.Core.Data;
using BravoNor.CopernicusEvents;
using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Utilities;
using UnityEngine;

namespace BravoNor.Game
{
    [AddComponentMenu("Game Event - Sugg. Action Telemetry")]
    public class SuggestedActionTelemetryEventComponent : GameEventDataComponent
    {
        [Space(10)]
        public int TurnNumber;
        public GameEventTriggerType TriggerType;
        /// <summary>
        /// By default the trigger fires on PlayerPhaseEnd records.
        /// </summary>
        public RecordType TriggerRecord = RecordType.PlayerPhaseEnd;
        [Space(10)]
        public CopernicusFunnelEventsVersionThree TelemetryEventId;
        [Space(10)]
        public CardEntry CardToPlay;
        /// <summary>
        /// Any and None are the values for which the listener skips the order check and the lane
        /// check.
        /// </summary>
        public LaneOrder OrderInLane = LaneOrder.Any;
        public LaneType SuggestedLaneType = LaneType.None;

        public override GameEventConfig ToGameEventConfig(string nodeId)
        {
            return new SuggestedActionTelemetryConfig()
            {
                TriggerConfig = { Type = TriggerType, RecordType = TriggerRecord, TurnNumber = TurnNumber },
                EventId = (int)TelemetryEventId,
                CardGuid = CardToPlay.CardGuid,
                LaneOrder = OrderInLane,
                LaneType = SuggestedLaneType,
            };
        }

        public override void GenerateLocalizedStrings(LocalizedStringWriter writer, string nodeId)
        {
            // do nothing!
        }
    }
}
