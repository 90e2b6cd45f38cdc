/*
 * Compares the queried entity's calculated sun cost with the context target's calculated sun cost
 * plus AdditionalCost. Both the queried entity and the context's target entity must exist and
 * carry a SunCost component, or the entity is rejected. Each cost is worked out through
 * ModifiableIntCalculator before StatComparisonEvaluator applies the operator.
 */
using BravoNor.Engine.Components;
using BravoNor.Engine.Utilities;

namespace BravoNor.Engine.Queries
{
    public class SunCostPlusNComparisonQuery : EntityQuery, Poolable, DeepCopyable
    {
        #region Fields

        public StatComparisonOperator ComparisonOperator;
        public int AdditionalCost;

        #endregion

        public bool Matches(Entity queriedEntity, EntityQueryContext context)
        {
            var queriedEntityCost = queriedEntity.GetComponent<SunCost>();
            if (queriedEntityCost == null) {
                return false;
            }

            var target = context.GetTargetEntity();
            if (target == null) {
                return false;
            }

            var targetEntityCost = target.GetComponent<SunCost>();
            if (targetEntityCost == null) {
                return false;
            }

            int queriedValue = ModifiableIntCalculator.CalculateValue(queriedEntityCost.SunCostValue);
            // AdditionalCost is added to the target side only. For example, a target cost of 3
            // with AdditionalCost 2 and Equal matches queried entities that cost 5.
            int targetValue = ModifiableIntCalculator.CalculateValue(targetEntityCost.SunCostValue) + AdditionalCost;

            return StatComparisonEvaluator.CompareValue(queriedValue, targetValue, ComparisonOperator);
        }

        public void HandleReturnToPool(InstanceManager instances)
        {
            AdditionalCost = 0;
            ComparisonOperator = StatComparisonOperator.Equal;
        }

        public void DeepCopyFrom(object source, InstanceManager instanceManager)
        {
            var castedSource = (SunCostPlusNComparisonQuery)source;
            AdditionalCost = castedSource.AdditionalCost;
            ComparisonOperator = castedSource.ComparisonOperator;
        }
    }
}
