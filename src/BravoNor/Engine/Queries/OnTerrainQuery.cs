/*
 * Tests a lane directly for a component of TerrainType. It tests a lane element through each lane
 * it lists, looking those lanes up in the context.
 */
using System;
using BravoNor.Engine.Components;

namespace BravoNor.Engine.Queries
{
    /// <summary>
    /// Matches lanes with terrain of TerrainType, and entities standing in such a lane.
    /// </summary>
    public class OnTerrainQuery : EntityQuery, Poolable, DeepCopyable
    {
        public Type TerrainType;

        public bool Matches(Entity entity, EntityQueryContext context)
        {
            if (entity.HasComponent<Lane>())
            {
                // A lane is judged only by its own terrain, even if it also has a LaneElement.
                return entity.HasComponent(TerrainType);
            }
            var laneElement = entity.GetComponent<LaneElement>();
            if (laneElement == null)
            {
                return false;
            }
            foreach (int laneId in laneElement.LaneIds)
            {
                Entity lane = context.GetEntity(laneId);
                // Ids the context cannot resolve are skipped, and one matching lane is enough: an
                // entity in lanes 3 and 4 matches if only lane 4 has the terrain.
                if (lane != null && lane.HasComponent(TerrainType))
                {
                    return true;
                }
            }
            return false;
        }

        public void HandleReturnToPool(InstanceManager instanceManager)
        {
            TerrainType = null;
        }

        public void DeepCopyFrom(object source, InstanceManager instanceManager)
        {
            TerrainType = ((OnTerrainQuery)source).TerrainType;
        }
    }
}
