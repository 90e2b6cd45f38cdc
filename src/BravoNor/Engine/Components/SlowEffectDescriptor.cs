/*
 * A data-free descriptor whose ToEffect acquires a SlowEffect from the pool and ignores the effect
 * entity.
 */
using BravoNor.Engine;
using BravoNor.Engine.Effects;

namespace BravoNor.Engine.Components
{
	public class SlowEffectDescriptor : MarkerComponent, EffectDescriptor
	{
		public Effect ToEffect(InstanceManager instances, Entity effectEntity)
		{
			return instances.Acquire<SlowEffect>(true);
		}
	}
}
