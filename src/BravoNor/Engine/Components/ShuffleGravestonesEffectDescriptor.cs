/*
 * A data-free descriptor whose ToEffect acquires a ShuffleGravestonesEffect from the instance pool
 * and ignores the effect entity.
 */
using BravoNor.Engine;
using BravoNor.Engine.Effects;

namespace BravoNor.Engine.Components
{
	public class ShuffleGravestonesEffectDescriptor : MarkerComponent, EffectDescriptor
	{
		public Effect ToEffect(InstanceManager instances, Entity effectEntity)
		{
			return instances.Acquire<ShuffleGravestonesEffect>(true);
		}
	}
}
