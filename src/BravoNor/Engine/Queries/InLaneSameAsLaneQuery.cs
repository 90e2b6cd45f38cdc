/*
 * Compares an entity's lane ids with the context's SelfId, which is treated as a lane id; the
 * query holds no state.
 */
using BravoNor.Engine.Components;

namespace BravoNor.Engine.Queries
{
    /// <summary>
    /// Matches lane elements that sit in the self lane.
    /// </summary>
    public class InLaneSameAsLaneQuery : EntityQuery, Poolable, DeepCopyable
    {
        public bool Matches(Entity entity, EntityQueryContext context)
        {
            var laneElement = entity.GetComponent<LaneElement>();
            // An entity in several lanes matches if any one of them is the self lane.
            return laneElement != null && laneElement.LaneIds.Contains(context.SelfId);
        }

        public void HandleReturnToPool(InstanceManager instanceManager) { }
        public void DeepCopyFrom(object source, InstanceManager instanceManager) { }
    }
}
