namespace BravoNor.Game
{
    using BravoNor.Core.Data;
    using BravoNor.Engine;
    using BravoNor.Utilities;
    using UnityEngine;

    /// <summary>
    /// Editor data for the drag-to-lane tutorial. The event fires on the given turn, once that side
    /// finishes choosing cards.
    /// </summary>
    [AddComponentMenu("Game Event - Drag Card To Lane")]
    public class DragCardToLaneTutorialEventComponent : GameEventDataComponent
    {
        public int TurnNumber;
        public string AssetPath = "UI/FTUE/InGame/Onelane_arrow";
        public float Delay;
        public FactionType Faction;

        public override GameEventConfig ToGameEventConfig(string nodeId)
        {
            var config = new 
                DragCardToLaneTutorialEventConfig()
                {
                    TurnNumber = TurnNumber,
                    AssetPath = AssetPath,
                    Delay = Delay
                };

            config.TriggerConfig.TurnNumber = TurnNumber;
            config.TriggerConfig.Type = GameEventTriggerType.Record;

            // Plants wait for the end of their choosing (the zombie surprise phase starts). Every other
            // faction value waits for the end of the zombies' choosing (the plant main phase starts).
            if(Faction == FactionType.Plants)
            {
                config.TriggerConfig.RecordType = RecordType.ZombieSurprisePhaseStart;
            }
            else
            {
                config.TriggerConfig.RecordType = RecordType.PlantMainPhaseStart;
            }

            // With a wait of zero, any screen input dismisses the arrow at once.
            config.DismissConfig.TimeToWait = 0;
            config.DismissConfig.Type = GameEventDismissType.InputToScreen;

            return config;
        }

        public override void GenerateLocalizedStrings(LocalizedStringWriter writer, string nodeId)
        {
            // Nothing to do! We have no strings to localize!
        }
    }
}
