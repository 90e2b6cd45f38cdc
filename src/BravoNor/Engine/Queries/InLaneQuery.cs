/*
 * Reads only the entity's LaneElement and keeps no state, so pooling and copying need no work.
 */
using BravoNor.Engine.Components;

namespace BravoNor.Engine.Queries
{
    /// <summary>
    /// Matches entities placed in at least one lane.
    /// </summary>
    public class InLaneQuery : EntityQuery, Poolable, DeepCopyable
    {
        public bool Matches(Entity entity, EntityQueryContext context)
        {
            var laneElement = entity.GetComponent<LaneElement>();
            // An entity without a LaneElement, or with an empty LaneIds list, is not in a lane.
            return laneElement != null && laneElement.LaneIds.Count > 0;
        }

        public void HandleReturnToPool(InstanceManager instanceManager) { }
        public void DeepCopyFrom(object source, InstanceManager instanceManager) { }
    }
}
