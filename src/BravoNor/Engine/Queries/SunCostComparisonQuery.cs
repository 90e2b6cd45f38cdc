/*
 * Compares an entity's effective sun cost with the fixed SunCost threshold. Matches works out the
 * SunCost component's SunCostValue through ModifiableIntCalculator.CalculateValue and passes it,
 * the threshold and the operator to StatComparisonEvaluator. Entities without a SunCost component
 * never match. Returning to the pool restores zero and Equal.
 */
using BravoNor.Engine.Components;
using BravoNor.Engine.Utilities;

namespace BravoNor.Engine.Queries
{
    public class SunCostComparisonQuery : EntityQuery, Poolable, DeepCopyable
    {
        #region Fields

        public StatComparisonOperator ComparisonOperator;
        /// <summary>
        /// Threshold that forms the right-hand side of the comparison.
        /// </summary>
        public int SunCost;

        #endregion

        public bool Matches(Entity target, EntityQueryContext context)
        {
            var sunCostComponent = target.GetComponent<SunCost>();
            if (sunCostComponent == null) {
                return false;
            }
            return StatComparisonEvaluator.CompareValue(ModifiableIntCalculator.CalculateValue(sunCostComponent.SunCostValue), SunCost, ComparisonOperator);
        }

        public void HandleReturnToPool(InstanceManager instances)
        {
            SunCost = 0;
            ComparisonOperator = StatComparisonOperator.Equal;
        }

        public void DeepCopyFrom(object source, InstanceManager instanceManager)
        {
            var castedSource = (SunCostComparisonQuery)source;
            SunCost = castedSource.SunCost;
            ComparisonOperator = castedSource.ComparisonOperator;
        }
    }
}
