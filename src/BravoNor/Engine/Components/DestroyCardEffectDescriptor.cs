/*
 * Builds a pooled DestroyCardEffect; as a marker, it has no settings to copy onto the effect.
 */
using BravoNor.Engine.Effects;
namespace BravoNor.Engine.Components
{
	public class DestroyCardEffectDescriptor : MarkerComponent, EffectDescriptor
	{
		public Effect ToEffect(InstanceManager instances, Entity effectEntity)
		{
			return instances.Acquire<DestroyCardEffect>();
		}
	}
}
