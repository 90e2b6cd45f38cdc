/*
 * Compares a lane's CombatOrderIndex with the stored LaneIndex; entities without a Lane component
 * never match.
 */
using BravoNor.Engine.Components;

namespace BravoNor.Engine.Queries
{
    /// <summary>
    /// Matches the lane whose combat order index is LaneIndex.
    /// </summary>
    public class LaneOfIndexQuery : EntityQuery, Poolable, DeepCopyable
    {
        public int LaneIndex;

        public bool Matches(Entity entity, EntityQueryContext context)
        {
            var lane = entity.GetComponent<Lane>();
            return lane != null && lane.CombatOrderIndex == LaneIndex;
        }

        public void HandleReturnToPool(InstanceManager instanceManager)
        {
            // After a return to the pool LaneIndex is 0, so a reused query matches the lane of
            // index 0 until it is set.
            LaneIndex = 0;
        }

        public void DeepCopyFrom(object source, InstanceManager instanceManager)
        {
            LaneIndex = ((LaneOfIndexQuery)source).LaneIndex;
        }
    }
}
