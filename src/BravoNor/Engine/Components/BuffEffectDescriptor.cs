/*
 * Holds the attack, health and duration of a buff and turns them into a pooled BuffEffect; the
 * pool reset and the deep copy handle the same three fields.
 */
using BravoNor.Engine.Effects;

namespace BravoNor.Engine.Components
{
	/// <summary>
	/// Describes a buff of attack and health for the given duration.
	/// </summary>
	public class BuffEffectDescriptor : EffectDescriptor
	{
		public int AttackAmount;
		public int HealthAmount;
		public EffectDuration BuffDuration;

		public void HandleReturnToPool(InstanceManager instanceManager)
		{
			AttackAmount = 0;
			HealthAmount = 0;
			BuffDuration = EffectDuration.Permanent;
		}

		public Effect ToEffect(InstanceManager instances, Entity effectEntity)
		{
			// The effect is taken from the instance pool and the three descriptor values are
			// copied onto it; effectEntity is not read.
			BuffEffect effect = instances.Acquire<BuffEffect>();
			effect.AttackDelta = AttackAmount;
			effect.HealthDelta = HealthAmount;
			effect.BuffDuration = BuffDuration;
			return effect;
		}

		public void DeepCopyFrom(object source, InstanceManager instanceManager)
		{
			BuffEffectDescriptor descriptor = (BuffEffectDescriptor)source;
			AttackAmount = descriptor.AttackAmount;
			HealthAmount = descriptor.HealthAmount;
			BuffDuration = descriptor.BuffDuration;
		}
	}
}
