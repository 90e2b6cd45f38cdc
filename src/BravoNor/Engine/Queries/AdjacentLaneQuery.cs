/*
 * Matches lane entities by where they sit relative to the lanes occupied by the query's self
 * entity. Matches gets the self entity's location ids through InAdjacentLaneQuery and turns them
 * into leftmost and rightmost combat-order extents. It then asks InAdjacentLaneQuery.IsAdjacent
 * whether the lane's CombatOrderIndex fits those extents for the configured Side.
 */
namespace BravoNor.Engine.Queries
{
    public class AdjacentLaneQuery : EntityQuery, Poolable, DeepCopyable
    {
        #region Fields

        /// <summary>
        /// Which side of the self entity's extents counts. Returning to the pool resets it to Any.
        /// </summary>
        public InAdjacentLaneQuery.Direction Side;

        #endregion

        public bool Matches(Entity entity, EntityQueryContext context)
        {
            var lane = entity.GetComponent<Engine.Components.Lane>();
            if (lane == null)
            {
                return false;
            }
            var locations = InAdjacentLaneQuery.GetLocationIds(context.GetSelfEntity());
            // If the self entity has no locations, nothing matches, not even lanes.
            if (!InAdjacentLaneQuery.HasLocations(locations))
            {
                return false;
            }
            var extents = InAdjacentLaneQuery.GetCombatOrderExtents(context, locations);
            return InAdjacentLaneQuery.IsAdjacent(Side, lane.CombatOrderIndex, extents.LeftMost, extents.RightMost);
        }

        public void HandleReturnToPool(InstanceManager instanceManager)
        {
            Side = InAdjacentLaneQuery.Direction.Any;
        }

        public void DeepCopyFrom(object source, InstanceManager instanceManager)
        {
            Side = ((AdjacentLaneQuery)source).Side;
        }
    }
}
