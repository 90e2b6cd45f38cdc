/*
 * Holds a damage amount and copies it onto a pooled DamageEffect when the effect is built; reset
 * and copy handle only that one field.
 */
using BravoNor.Engine.Effects;
namespace BravoNor.Engine.Components
{
	public class DamageEffectDescriptor : EffectDescriptor
	{
		public int DamageAmount = 0;

		public void HandleReturnToPool(InstanceManager instanceManager)
		{
			DamageAmount = 0;
		}

		public Effect ToEffect(InstanceManager instances, Entity effectEntity)
		{
			DamageEffect effect = instances.Acquire<DamageEffect>();
			effect.DamageAmount = DamageAmount;
			return effect;
		}

		public void DeepCopyFrom(object source, InstanceManager instanceManager)
		{
			DamageAmount = ((DamageEffectDescriptor)source).DamageAmount;
		}
	}
}
