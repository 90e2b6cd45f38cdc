/*
 * Runs no test itself. It only carries its three settings, which are cleared on return to the pool
 * and copied field by field.
 */
using BravoNor.Engine.Effects;
using BravoNor.Engine.Queries;

namespace BravoNor.Engine.Components
{
    /// <summary>
    /// Passes when the named value of the effect compares to ValueAmount by ComparisonOperator.
    /// </summary>
    public class EffectValueCondition : Component, Condition, Poolable, DeepCopyable
    {
        public EffectValue EffectValue;
        public StatComparisonOperator ComparisonOperator;
        public int ValueAmount;

        public void HandleReturnToPool(InstanceManager instanceManager)
        {
            EffectValue = EffectValue.None;
            ComparisonOperator = StatComparisonOperator.Equal;
            ValueAmount = 0;
        }

        public void DeepCopyFrom(object source, InstanceManager instanceManager)
        {
            // The cast throws if source is not an EffectValueCondition, so copies must come from
            // the same type.
            EffectValueCondition castSource = (EffectValueCondition)source;
            EffectValue = castSource.EffectValue;
            ComparisonOperator = castSource.ComparisonOperator;
            ValueAmount = castSource.ValueAmount;
        }
    }
}
