/*
 * Compares an entity's calculated attack with a fixed AttackValue, using the configured operator
 * through StatComparisonEvaluator. Returning to the pool resets both fields to Equal and zero, and
 * deep copy takes both from the source.
 */
using BravoNor.Engine.Components;

namespace BravoNor.Engine.Queries
{
    public class AttackComparisonQuery : EntityQuery, Poolable, DeepCopyable
    {
        #region Fields

        public StatComparisonOperator ComparisonOperator;
        public int AttackValue;

        #endregion

        public bool Matches(Entity entity, EntityQueryContext context)
        {
            // An entity without an Attack component is compared as attack 0. For example, Equal
            // with AttackValue 0 matches it, whereas the health-based queries reject such
            // entities.
            int value = 0;
            var attack = entity.GetComponent<Attack>();
            if (attack != null) {
                value = attack.CalculateAttack();
            }
            return StatComparisonEvaluator.CompareValue(value, AttackValue, ComparisonOperator);
        }

        public void HandleReturnToPool(InstanceManager instanceManager)
        {
            ComparisonOperator = StatComparisonOperator.Equal;
            AttackValue = 0;
        }

        public void DeepCopyFrom(object source, InstanceManager instanceManager)
        {
            ComparisonOperator = ((AttackComparisonQuery)source).ComparisonOperator;
            AttackValue = ((AttackComparisonQuery)source).AttackValue;
        }
    }
}
