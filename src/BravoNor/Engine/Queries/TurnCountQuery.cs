/*
 * Matches entities whose TurnCounter component's Count meets the configured operator against
 * TurnCount, through StatComparisonEvaluator. Entities without a TurnCounter never match.
 * Returning to the pool resets to zero and Equal, and deep copy copies both fields.
 */
using System;
using BravoNor.Engine.Components;

namespace BravoNor.Engine.Queries
{
    public class TurnCountQuery : EntityQuery, Poolable, DeepCopyable
    {
        #region Fields

        public int TurnCount;
        public StatComparisonOperator ComparisonOperator;

        #endregion

        public void HandleReturnToPool(InstanceManager instanceManager)
        {
            TurnCount = 0;
            ComparisonOperator = StatComparisonOperator.Equal;
        }

        public void DeepCopyFrom(object source, InstanceManager instances)
        {
            var castedSource = (TurnCountQuery)source;
            TurnCount = castedSource.TurnCount;
            ComparisonOperator = castedSource.ComparisonOperator;
        }

        public bool Matches(Entity entity, EntityQueryContext context)
        {
            var turnCounter = entity.GetComponent<TurnCounter>();
            if (turnCounter == null) {
                return false;
            }
            // For example, with Equal and TurnCount 3, a counter showing 3 matches and one showing
            // 4 does not.
            return StatComparisonEvaluator.CompareValue(turnCounter.Count, TurnCount, ComparisonOperator);
        }
    }
}
