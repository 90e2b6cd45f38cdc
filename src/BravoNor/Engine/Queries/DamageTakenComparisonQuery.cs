/*
 * Compares the damage an entity has taken, its Health component's CurrentDamage, with
 * DamageTakenValue under the configured operator through StatComparisonEvaluator. Returning to the
 * pool restores Equal and zero, and deep copy copies both fields.
 */
using BravoNor.Engine.Components;

namespace BravoNor.Engine.Queries
{
    public class DamageTakenComparisonQuery : EntityQuery, Poolable, DeepCopyable
    {
        #region Fields

        public StatComparisonOperator ComparisonOperator;
        public int DamageTakenValue;

        #endregion

        public bool Matches(Entity entity, EntityQueryContext context)
        {
            var health = entity.GetComponent<Health>();
            // An entity with no Health component never matches, even for a comparison that a value
            // of 0 would satisfy.
            if (health == null) {
                return false;
            }
            return StatComparisonEvaluator.CompareValue(health.CurrentDamage, DamageTakenValue, ComparisonOperator);
        }

        public void HandleReturnToPool(InstanceManager instanceManager)
        {
            ComparisonOperator = StatComparisonOperator.Equal;
            DamageTakenValue = 0;
        }

        public void DeepCopyFrom(object source, InstanceManager instanceManager)
        {
            ComparisonOperator = ((DamageTakenComparisonQuery)source).ComparisonOperator;
            DamageTakenValue = ((DamageTakenComparisonQuery)source).DamageTakenValue;
        }
    }
}
