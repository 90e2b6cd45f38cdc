/*
 * Editor component whose fields become a CreateLaneConfig: a turn number, a lane index, a lane
 * type that defaults to Grass, and a prefab path passed on as AssetId. The node id is ignored, and
 * no localized strings are written.
 */
namespace BravoNor.Game
{
    using UnityEngine;
    using BravoNor.Core.Data;
    using BravoNor.Engine.Components;
    using BravoNor.Utilities;

    [AddComponentMenu("Game Event - Create Lane")]
    public class CreateLaneEventComponent : GameEventDataComponent
    {
        public int TurnNumber;

        /// <summary>
        /// The Range attribute only limits the value in the Unity inspector; a value set from code
        /// is passed to the config unchecked.
        /// </summary>
        [Range(0, 4)]
        public int LaneIndex;
        public LaneType Type = LaneType.Grass;
        public string PrefabPath = "Prefabs/Boards/Lawn/LaneRollout3";

        public override GameEventConfig ToGameEventConfig(string nodeId)
        {
            return new CreateLaneConfig
            {
                LaneIndex = LaneIndex,
                LaneType = Type,
                TurnNumber = TurnNumber,
                AssetId = PrefabPath

            };
        }

        public override void GenerateLocalizedStrings(LocalizedStringWriter writer, string nodeId){ }

    }

}
