/*
 * Describes a sun-cost change that can be applied and later undone: ToEffect builds a pooled
 * ModifySunCostEffect and ToRemovalEffect builds a pooled RemoveModifySunCostEffect, and both take
 * the effect entity's id as their group string, so the two share a GroupId when built from the
 * same entity.
 */
using System.Globalization;
using BravoNor.Engine.Effects;
namespace BravoNor.Engine.Components
{
	public class ModifySunCostEffectDescriptor : RemovableEffectDescriptor
	{
		public int SunCostAmount = 0;
		public EffectDuration BuffDuration = EffectDuration.Permanent;

		public void HandleReturnToPool(InstanceManager instanceManager)
		{
			SunCostAmount = 0;
			BuffDuration = EffectDuration.Permanent;
		}

		public Effect ToEffect(InstanceManager instances, Entity effectEntity)
		{
			ModifySunCostEffect effect = instances.Acquire<ModifySunCostEffect>();

			//SunCostAmount can be negative because of Solar Flair
			effect.SunCostDelta = SunCostAmount;
			// Invariant culture keeps the text of the id independent of the machine's locale.
			effect.GroupId = effectEntity.Id.ToString(CultureInfo.InvariantCulture);
			effect.BuffDuration = BuffDuration;

			return effect;
		}

		public Effect ToRemovalEffect(InstanceManager instances, Entity effectEntity)
		{
			RemoveModifySunCostEffect removalEffect = instances.Acquire<RemoveModifySunCostEffect>();
			// This must match the GroupId that ToEffect sets for the same effect entity.
			removalEffect.GroupId = effectEntity.Id.ToString(CultureInfo.InvariantCulture);
			return removalEffect;
		}

		public void DeepCopyFrom(object source, InstanceManager instanceManager)
		{
			SunCostAmount = ((ModifySunCostEffectDescriptor)source).SunCostAmount;
			BuffDuration = ((ModifySunCostEffectDescriptor)source).BuffDuration;
		}
	}
}
