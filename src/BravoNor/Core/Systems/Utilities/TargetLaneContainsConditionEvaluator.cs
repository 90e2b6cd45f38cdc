/*
 * Uses the lane of the context's target entity rather than its own entity.
 */
using BravoNor.Engine;

namespace BravoNor.Core.Systems.Utilities
{
    public class TargetLaneContainsConditionEvaluator : LaneContainsConditionEvaluator
    {
        protected override Entity GetLaneOwnerEntity(EntityQueryContext context)
        {
            return context.Model.GetEntityById(context.TargetId);
        }
    }
}
