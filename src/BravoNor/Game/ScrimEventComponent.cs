/*
 * Editor-side scrim event that turns its inspector fields into a ScrimConfig: the scrim asset
 * names are copied, and the trigger type, turn number and record type go into the trigger config.
 * It writes no localized strings.
 */
using System.Collections.Generic;
using BravoNor.Core.Data;
using BravoNor.Engine;
using BravoNor.Utilities;
using UnityEngine;

namespace BravoNor.Game
{
    [AddComponentMenu("Game Event - Scrim")]
    public class ScrimEventComponent : GameEventDataComponent
    {
        public int TurnNumber;

        /// <summary>
        /// Stays RecordType.Default unless set in the inspector.
        /// </summary>
        public RecordType TriggerRecord = RecordType.Default;
        public GameEventTriggerType TriggerType;

        public List<string> ScrimAssets;

        public override GameEventConfig ToGameEventConfig(string nodeId)
        {
            var config = new ScrimConfig();
            // AddRange copies the names into the config's own list, so later edits to ScrimAssets
            // do not change the produced config.
            config.ScrimAssets.AddRange(ScrimAssets);
            config.TriggerConfig.Type = TriggerType;
            config.TriggerConfig.TurnNumber = TurnNumber;
            config.TriggerConfig.RecordType = TriggerRecord;
            return config;
        }

        public override void GenerateLocalizedStrings(LocalizedStringWriter writer, string nodeId)
        {
        }
    }
}
