/*
 * Authoring component that configures a pointer game event in the inspector and converts it into a
 * PointerEventConfig for the game event system.
 */
using BravoNor.Core.Data;
using BravoNor.Utilities;
using UnityEngine;

namespace BravoNor.Game
{
    [AddComponentMenu("Game Event - Pointer")]
    public class PointerEventComponent : GameEventDataComponent
    {
        public GameEventTriggerConfig TriggerConfig = new GameEventTriggerConfig();
        public GameEventDismissConfig DismissConfig = new GameEventDismissConfig();
        public PointerPositionType PointerType;
        public int PointedCardGuid;
        public string AssetPath = "Prefabs/UI/Game/Arrow_small";
        public Vector3 Position;
        public float Rotation;
        /// <summary>
        /// Distance along the rotated axis between the target and the arrow, applied in
        /// PointerAnimation.PositionArrows.
        /// </summary>
        public float DistanceFromTarget = 2f;

        /// <summary>
        /// Splits Position into X, Y and Z and stores Rotation as R. The nodeId argument is not
        /// used.
        /// </summary>
        public override GameEventConfig ToGameEventConfig(string nodeId)
        {
            return new PointerEventConfig
            {
                X = Position.x,
                Y = Position.y,
                Z = Position.z,
                R = Rotation,
                AssetPath = AssetPath,
                PointerPositionType = PointerType,
                PointedCardGuid = PointedCardGuid,
                DistanceFromTarget = DistanceFromTarget,
                TriggerConfig = TriggerConfig,
                DismissConfig = DismissConfig
            };
        }

        /// <summary>
        /// A pointer event has no text, so nothing is written.
        /// </summary>
        public override void GenerateLocalizedStrings(LocalizedStringWriter writer, string nodeId)
        {
        }
    }
}
