/*
 * Carries an ability type, value and duration and turns them into a pooled GrantAbilityEffect. The
 * pool reset clears them to None, 0 and Permanent, and the deep copy takes all three from the
 * source.
 */
using BravoNor.Engine.Effects;

namespace BravoNor.Engine.Components
{
	/// <summary>
	/// Describes the grant of an ability, with its value, for the given duration.
	/// </summary>
	public class GrantAbilityEffectDescriptor : EffectDescriptor
	{
		public GrantableAbilityType GrantableAbilityType;
		public int AbilityValue;
		public EffectDuration Duration;

		public void HandleReturnToPool(InstanceManager instanceManager)
		{
			GrantableAbilityType = GrantableAbilityType.None;
			AbilityValue = 0;
			Duration = EffectDuration.Permanent;
		}

		public Effect ToEffect(InstanceManager instances, Entity effectEntity)
		{
			// effectEntity is not read; the result depends only on this descriptor's three fields.
			GrantAbilityEffect effect = instances.Acquire<GrantAbilityEffect>();
			effect.GrantableAbilityType = GrantableAbilityType;
			effect.AbilityValue = AbilityValue;
			effect.Duration = Duration;
			return effect;
		}

		public void DeepCopyFrom(object source, InstanceManager instanceManager)
		{
			GrantAbilityEffectDescriptor descriptor = (GrantAbilityEffectDescriptor)source;
			GrantableAbilityType = descriptor.GrantableAbilityType;
			AbilityValue = descriptor.AbilityValue;
			Duration = descriptor.Duration;
		}
	}
}
