/*
 * Stores a block-meter charge amount and turns it into a ChargeBlockMeterEffect acquired from the
 * InstanceManager; pooling zeroes the amount and deep copy takes the source's amount.
 */
using BravoNor.Engine.Effects;

namespace BravoNor.Engine.Components
{
    public class ChargeBlockMeterEffectDescriptor : EffectDescriptor, Component, Poolable, DeepCopyable
    {
        public int ChargeAmount;

        public void HandleReturnToPool(InstanceManager instanceManager)
        {
            ChargeAmount = 0;
        }

        public Effect ToEffect(InstanceManager instances, Entity effectEntity)
        {
            // Each call acquires a new effect instance, so repeated calls give separate effects
            // that share only the copied amount.
            ChargeBlockMeterEffect chargeBlockMeterEffect = instances.Acquire<ChargeBlockMeterEffect>();
            chargeBlockMeterEffect.ChargeAmount = ChargeAmount;
            return chargeBlockMeterEffect;
        }

        public void DeepCopyFrom(object source, InstanceManager instanceManager)
        {
            ChargeAmount = ((ChargeBlockMeterEffectDescriptor)source).ChargeAmount;
        }
    }
}
