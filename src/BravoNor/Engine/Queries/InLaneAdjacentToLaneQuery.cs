/*
 * Matches lane elements that occupy at least one lane adjacent, on the configured Side, to the
 * self entity's lane. Matches first requires the self entity to carry a Lane component and builds
 * combat-order extents from the self id alone. It then tests each of the entity's lanes'
 * CombatOrderIndex against those extents and stops at the first hit.
 */
namespace BravoNor.Engine.Queries
{
    public class InLaneAdjacentToLaneQuery : EntityQuery, Poolable, DeepCopyable
    {
        #region Fields

        /// <summary>
        /// Which side of the self lane counts. Returning to the pool resets it to Any.
        /// </summary>
        public InAdjacentLaneQuery.Direction Side;

        #endregion

        public bool Matches(Entity entity, EntityQueryContext context)
        {
            var laneElement = entity.GetComponent<Engine.Components.LaneElement>();
            if (laneElement == null)
            {
                return false;
            }
            Engine.Components.Lane selfLane = context.GetSelfEntity().GetComponent<Engine.Components.Lane>();
            if (selfLane == null)
            {
                return false;
            }
            var extents = InAdjacentLaneQuery.GetCombatOrderExtents(context, new System.Collections.Generic.List<int> { context.SelfId });
            // An entity with an empty LaneIds list ends the loop at once and does not match.
            foreach (var laneId in laneElement.LaneIds)
            {
                var element = context.Model.GetEntityById(laneId).GetComponent<Engine.Components.Lane>();
                if (InAdjacentLaneQuery.IsAdjacent(Side, element.CombatOrderIndex, extents.LeftMost, extents.RightMost))
                {
                    return true;
                }
            }
            return false;
        }

        public void HandleReturnToPool(InstanceManager instanceManager)
        {
            Side = InAdjacentLaneQuery.Direction.Any;
        }

        public void DeepCopyFrom(object source, InstanceManager instanceManager)
        {
            Side = ((InLaneAdjacentToLaneQuery)source).Side;
        }
    }
}
