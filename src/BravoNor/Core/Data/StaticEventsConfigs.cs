/*
 * Three event configs. DragCardToLaneTutorialEventConfig and CutsceneEventConfig create readonly
 * trigger configs, so those getters never return null. PointerEventConfig's trigger and dismiss
 * fields start null and can be reassigned. CutsceneEventConfig has no dismiss override.
 */
namespace BravoNor.Core.Data
{
    public class DragCardToLaneTutorialEventConfig : GameEventConfig
    {
        public readonly GameEventTriggerConfig TriggerConfig = new GameEventTriggerConfig();
        public readonly GameEventDismissConfig DismissConfig = new GameEventDismissConfig();
        public int TurnNumber;
        public float Delay;
        public string AssetPath;

        public override GameEventTriggerConfig GetTriggerConfig()
        {
            return TriggerConfig;
        }

        public override GameEventDismissConfig GetDismissConfig()
        {
            return DismissConfig;
        }
    }

    public class PointerEventConfig : GameEventConfig
    {
        /// <summary>
        /// Unlike the other configs here, neither field is created or readonly, so both getters
        /// return null until something assigns them.
        /// </summary>
        public GameEventTriggerConfig TriggerConfig;
        public GameEventDismissConfig DismissConfig;
        public string AssetPath;
        public PointerPositionType PointerPositionType;
        public int PointedCardGuid;
        public float DistanceFromTarget;
        public float X;
        public float Y;
        public float Z;
        /// <summary>
        /// Alongside X, Y and Z, one more float read with PointerPositionType; its meaning isn't
        /// stated here.
        /// </summary>
        public float R;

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
    /// Only the trigger getter is overridden, so the dismiss config comes back null from the base
    /// class.
    /// </summary>
    public class CutsceneEventConfig : GameEventConfig
    {
        public readonly GameEventTriggerConfig TriggerConfig = new GameEventTriggerConfig();
        public int TurnNumber;
        public float Delay;
        public string AssetPath;
        public int StartTelemetryEvent;
        public int EndTelemetryEvent;

        public override GameEventTriggerConfig GetTriggerConfig()
        {
            return TriggerConfig;
        }
    }
}
