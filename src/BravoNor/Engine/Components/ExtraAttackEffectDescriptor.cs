/*
 * Builds a pooled ExtraAttackEffect; as a marker, it has no settings of its own.
 */
using BravoNor.Engine.Effects;
namespace BravoNor.Engine.Components
{
	public class ExtraAttackEffectDescriptor : MarkerComponent, EffectDescriptor
	{
		public Effect ToEffect(InstanceManager instances, Entity effectEntity)
		{
			return instances.Acquire<ExtraAttackEffect>();
		}
	}
}
