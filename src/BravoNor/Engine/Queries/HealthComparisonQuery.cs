/*
 * Compares an entity's health, as returned by Health.CalculateHealth, with HealthValue under the
 * configured operator through StatComparisonEvaluator. Returning to the pool restores Equal and
 * zero, and deep copy copies both fields.
 */
using BravoNor.Engine.Components;

namespace BravoNor.Engine.Queries
{
    public class HealthComparisonQuery : EntityQuery, Poolable, DeepCopyable
    {
        #region Fields

        public StatComparisonOperator ComparisonOperator;
        public int HealthValue;

        #endregion

        public bool Matches(Entity entity, EntityQueryContext context)
        {
            var healthComponent = entity.GetComponent<Health>();
            // A missing Health component rejects the entity outright, so it is never treated as
            // having health 0.
            if (healthComponent == null) {
                return false;
            }
            return StatComparisonEvaluator.CompareValue(healthComponent.CalculateHealth(), HealthValue, ComparisonOperator);
        }

        public void HandleReturnToPool(InstanceManager instanceManager)
        {
            ComparisonOperator = StatComparisonOperator.Equal;
            HealthValue = 0;
        }

        public void DeepCopyFrom(object source, InstanceManager instanceManager)
        {
            ComparisonOperator = ((HealthComparisonQuery)source).ComparisonOperator;
            HealthValue = ((HealthComparisonQuery)source).HealthValue;
        }
    }
}
