/*
 * Pooled description of an attack-in-lane effect that stores only a damage amount; ToEffect
 * acquires a new AttackInLaneEffect from the InstanceManager and copies that amount into it.
 */
using BravoNor.Engine.Effects;

namespace BravoNor.Engine.Components
{
	public class AttackInLaneEffectDescriptor : EffectDescriptor, Component, Poolable, DeepCopyable
	{
		public int DamageAmount;

		public void HandleReturnToPool(InstanceManager instanceManager)
		{
			DamageAmount = 0;
		}

		public Effect ToEffect(InstanceManager instances, Entity effectEntity)
		{
			AttackInLaneEffect attackInLaneEffect = instances.Acquire<AttackInLaneEffect>();
			attackInLaneEffect.DamageAmount = DamageAmount;
			return attackInLaneEffect;
		}

		public void DeepCopyFrom(object source, InstanceManager instanceManager)
		{
			DamageAmount = ((AttackInLaneEffectDescriptor)source).DamageAmount;
		}
	}
}
