/*
 * Holds a heal amount and copies it onto a pooled HealEffect when the effect is built; reset
 * zeroes the amount.
 */
using BravoNor.Engine.Effects;
namespace BravoNor.Engine.Components
{
	public class HealEffectDescriptor : EffectDescriptor
	{
		public int HealAmount;

		public void HandleReturnToPool(InstanceManager instanceManager)
		{
			HealAmount = 0;
		}

		public Effect ToEffect(InstanceManager instances, Entity effectEntity)
		{
			HealEffect effect = instances.Acquire<HealEffect>();
			effect.HealAmount = HealAmount;
			return effect;
		}

		public void DeepCopyFrom(object source, InstanceManager instanceManager)
		{
			HealAmount = ((HealEffectDescriptor)source).HealAmount;
		}
	}
}
