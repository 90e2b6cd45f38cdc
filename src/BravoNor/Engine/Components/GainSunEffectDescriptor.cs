/*
 * Holds an amount, a duration and an activation time for a sun gain, and copies them onto a pooled
 * GainSunEffect tagged with the effect entity's id as its group.
 */
using System.Globalization;
using BravoNor.Engine.Components.Data;
using BravoNor.Engine.Effects;
namespace BravoNor.Engine.Components
{
	public class GainSunEffectDescriptor : EffectDescriptor
	{
		public int Amount;
		public EffectDuration Duration;
		public ActivationTime ActivationTime;

		public void HandleReturnToPool(InstanceManager instanceManager)
		{
			Amount = 0;
			// Reset uses Permanent and Immediate as the neutral duration and timing.
			Duration = EffectDuration.Permanent;
			ActivationTime = ActivationTime.Immediate;
		}

		public void DeepCopyFrom(object source, InstanceManager instanceManager)
		{
			GainSunEffectDescriptor descriptor = (GainSunEffectDescriptor)source;
			Amount = descriptor.Amount;
			Duration = descriptor.Duration;
			ActivationTime = descriptor.ActivationTime;
		}

		public Effect ToEffect(InstanceManager instances, Entity effectEntity)
		{
			GainSunEffect effect = instances.Acquire<GainSunEffect>();
			effect.Amount = Amount;
			effect.Duration = Duration;
			effect.ActivationTime = ActivationTime;

			// Invariant culture keeps the group string independent of the machine's locale; for
			// example, id 42 becomes "42".
			effect.GroupId = effectEntity.Id.ToString(CultureInfo.InvariantCulture);

			return effect;
		}
	}
}
