/*
 * Inspector component that turns its fields into an EnableSurprisePhaseConfig. The config's
 * trigger is a Turn trigger, set up with the chosen turn number and record type.
 */
using BravoNor.Core.Data;
using BravoNor.Engine;
using BravoNor.Utilities;
using UnityEngine;

namespace BravoNor.Game
{
    [AddComponentMenu("Game Event - Enable Surprise Phase")]
    public class EnableSurprisePhaseEventComponent : GameEventDataComponent
    {
        public int TurnNumber;
        public RecordType TriggerRecordType;
        public bool Enabled;

        public override GameEventConfig ToGameEventConfig(string nodeId)
        {
            var config = new EnableSurprisePhaseConfig { Enabled = Enabled };
            config.TriggerConfig.Type = GameEventTriggerType.Turn;
            config.TriggerConfig.TurnNumber = TurnNumber;
            config.TriggerConfig.RecordType = TriggerRecordType;
            return config;
        }

        /// <summary>
        /// Left empty because this config carries no player-facing text to localize.
        /// </summary>
        public override void GenerateLocalizedStrings(LocalizedStringWriter writer, string nodeId) { }
    }
}
