/*
 * Two event configs. MessageEventConfig describes an on-screen message: view type, position, text
 * key, delay, tap-through flag, telemetry event and narrator, with non-null readonly trigger and
 * dismiss configs. ScrimConfig pairs a trigger with a list of scrim asset names.
 */
using System.Collections.Generic;

namespace BravoNor.Core.Data
{
    public class MessageEventConfig : GameEventConfig
    {
        public readonly GameEventTriggerConfig TriggerConfig = new GameEventTriggerConfig();

        public readonly GameEventDismissConfig DismissConfig = new GameEventDismissConfig();

        public MessageViewType ViewType;

        public float X;

        public float Y;

        public string TextKey;

        public float Delay;

        public bool MustTapThrough;

        public int TelemetryEvent;

        public MessageNarrator Narrator;

        public override GameEventTriggerConfig GetTriggerConfig()
        {
            return TriggerConfig;
        }

        public override GameEventDismissConfig GetDismissConfig()
        {
            return DismissConfig;
        }
    }

    /// <summary>
    /// Overrides only the trigger getter, so its dismiss config is null.
    /// </summary>
    public class ScrimConfig : GameEventConfig
    {
        public readonly GameEventTriggerConfig TriggerConfig = new GameEventTriggerConfig();
        /// <summary>
        /// Not readonly, so the whole list can be replaced as well as edited.
        /// </summary>
        public List<string> ScrimAssets = new List<string>();


        public override GameEventTriggerConfig GetTriggerConfig()
        {
            return TriggerConfig;
        }
    }
}
