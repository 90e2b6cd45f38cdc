/*
 * Editor component that authors a draw-card tutorial message. ToGameEventConfig builds a
 * DrawCardCalloutConfig triggered by drawing the chosen card on TurnNumber, copies the authored
 * dismiss settings, and stores a text key and the narrator; GenerateLocalizedStrings writes Text
 * under that same key.
 */
namespace BravoNor.Game
{
    using BravoNor.Core.Data;
    using BravoNor.Engine;
    using BravoNor.Utilities;
    using UnityEngine;

    [AddComponentMenu("Game Event - Draw Card Lockup")]
    public class DrawCardCalloutEventComponent : GameEventDataComponent
    {
        public int TurnNumber;

        [Space(10)]
        [Multiline(5)]
        public string Text;

        [Space(10)]
        public MessageNarrator Narrator;

        [Space(10)]
        public CardEntry Card = new CardEntry();

        [Space(10)]
        public GameEventDismisserEditorData Dismisser = new GameEventDismisserEditorData();

        public override GameEventConfig ToGameEventConfig(string nodeId)
        {
            var config = new DrawCardCalloutConfig();

            config.TriggerConfig.Type = GameEventTriggerType.DrawCard;
            config.TriggerConfig.TurnNumber = TurnNumber;
            config.TriggerConfig.CardId = Card.CardGuid;

            Dismisser.CopyValuesTo(config.DismissConfig);

            config.TextKey = GetTextKey(nodeId);
            config.Narrator = Narrator;

            return config;
        }

        public override void GenerateLocalizedStrings(LocalizedStringWriter writer, string nodeId)
        {
            string textKey = GetTextKey(nodeId);
            writer.AddString(textKey, Text);
        }


        /// <summary>
        /// Both ToGameEventConfig and GenerateLocalizedStrings use this, so the config's key
        /// matches the written string; for example a base key of "Node7" gives "Node7_MessageText".
        /// </summary>
        private string GetTextKey(string nodeId)
        {
            string key = GetLocalizedStringBaseKey(nodeId);
            return key + "_MessageText";
        }
    }
}
