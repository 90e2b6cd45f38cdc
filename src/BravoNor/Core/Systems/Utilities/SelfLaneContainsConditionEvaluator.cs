/*
 * Uses the lane of the context's own entity, the same lookup the base class makes by default.
 */
using BravoNor.Engine;

namespace BravoNor.Core.Systems.Utilities
{
    public class SelfLaneContainsConditionEvaluator : LaneContainsConditionEvaluator 
    {
        protected override Entity GetLaneOwnerEntity(EntityQueryContext context)
        {
            return context.Model.GetEntityById(context.SelfId);
        }
    }
}
