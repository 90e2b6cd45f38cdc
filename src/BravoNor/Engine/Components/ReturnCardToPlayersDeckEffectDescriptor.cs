/*
 * A data-free descriptor whose ToEffect acquires a ReturnCardToPlayersDeckEffect from the instance
 * pool and ignores the effect entity.
 */
using BravoNor.Engine.Effects;
using BravoNor.Engine;

namespace BravoNor.Engine.Components
{
	public class ReturnCardToPlayersDeckEffectDescriptor : MarkerComponent, EffectDescriptor
	{
		public Effect ToEffect(InstanceManager instances, Entity effectEntity)
		{
			return instances.Acquire<ReturnCardToPlayersDeckEffect>(true);
		}
	}
}
