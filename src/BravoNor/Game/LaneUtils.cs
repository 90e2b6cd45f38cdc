/*
 * Static helpers that get a lane's terrain type and combat order index from the components on its
 * entity.
 */
using BravoNor.Engine;
using BravoNor.Engine.Components;

namespace BravoNor.Game
{
    /// <summary>
    /// Reads a lane entity's terrain and its place in the combat order.
    /// </summary>
    public static class LaneUtils
    {
        /// <summary>
        /// Checks highground, then water, then grass, so an entity with several terrain components
        /// reports the first one found. A null entity or one with no terrain gives None.
        /// </summary>
        public static LaneType GetLaneTypeFromEntity(Entity lane)
        {
            if (lane == null)
            {
                return LaneType.None;
            }
            if (lane.GetComponent<HighgroundTerrain>() != null)
            {
                return LaneType.Highground;
            }
            if (lane.GetComponent<WaterTerrain>() != null)
            {
                return LaneType.Water;
            }
            if (lane.GetComponent<GrassTerrain>() != null)
            {
                return LaneType.Grass;
            }
            return LaneType.None;
        }

        /// <summary>
        /// An entity without a Lane component gives -1. The lane itself must not be null.
        /// </summary>
        public static int GetCombatOrderIndex(Entity lane)
        {
            var laneComponent = lane.GetComponent<Lane>();
            return laneComponent != null ? laneComponent.CombatOrderIndex : -1;
        }
    }
}
