/*
 * Armor value kept as a ModifiableInt, a base plus modifiers combined by ModifiableIntCalculator;
 * pooling resets the base to zero and releases the modifiers.
 */
using BravoNor.Engine.Components.Data;
using BravoNor.Engine.Utilities;

namespace BravoNor.Engine.Components
{
    public class Armor : Component, Poolable, DeepCopyable
    {
        public ModifiableInt ArmorAmount = new ModifiableInt();

        public void HandleReturnToPool(InstanceManager instanceManager)
        {
            ArmorAmount.BaseValue = 0;
            // Modifiers go back through the InstanceManager so a recycled component does not carry
            // them into its next use.
            ArmorAmount.ReturnModifiersToPool(instanceManager);
        }

        public void DeepCopyFrom(object source, InstanceManager instanceManager)
        {
            ArmorAmount.DeepCopyFrom(((Armor)source).ArmorAmount, instanceManager);
        }

        public int CalculateArmor()
        {
            return ModifiableIntCalculator.CalculateValue(ArmorAmount);
        }
    }
}
