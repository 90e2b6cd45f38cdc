/*
 * A data-free descriptor whose ToEffect acquires a TurnIntoGravestoneEffect from the instance pool
 * and ignores the effect entity.
 */
using BravoNor.Engine;
using BravoNor.Engine.Effects;

namespace BravoNor.Engine.Components
{
	public class TurnIntoGravestoneEffectDescriptor : MarkerComponent, EffectDescriptor
	{
		public Effect ToEffect(InstanceManager instances, Entity effectEntity)
		{
			return instances.Acquire<TurnIntoGravestoneEffect>(true);
		}
	}
}
