/*
 * Attack value stored as a ModifiableInt whose base and modifiers are combined by
 * ModifiableIntCalculator. Returning to the pool sets the base to zero and hands modifiers back to
 * the InstanceManager, and deep copy delegates to the ModifiableInt's own DeepCopyFrom.
 */
using BravoNor.Engine.Components.Data;
using BravoNor.Engine.Utilities;

namespace BravoNor.Engine.Components
{
    public class Attack : Component, Poolable, DeepCopyable
    {
        public const int ATTACK_FLOOR = 0;
        
        public ModifiableInt AttackValue = new ModifiableInt();

        public void HandleReturnToPool(InstanceManager instanceManager)
        {
            AttackValue.BaseValue = 0;
            AttackValue.ReturnModifiersToPool(instanceManager);
        }

        public void DeepCopyFrom(object sourceComponent, InstanceManager instanceManager)
        {
            AttackValue.DeepCopyFrom(((Attack)sourceComponent).AttackValue, instanceManager);
        }

        public int CalculateAttack()
        {
            // Nothing is cached in this component; every call passes the current base and
            // modifiers to the calculator.
            return ModifiableIntCalculator.CalculateValue(AttackValue);
        }
    }
}
