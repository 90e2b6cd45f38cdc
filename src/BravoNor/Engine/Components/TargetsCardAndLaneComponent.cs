/*
 * A data-free target descriptor whose ToTargetEffect acquires a ChooseTargetBlockingEffect from
 * the instance pool.
 */
using BravoNor.Engine.Components;
using BravoNor.Engine;
using BravoNor.Engine.Effects;
namespace BravoNor.Engine.Components
{
	public class TargetsCardAndLaneComponent : MarkerComponent, TargetDescriptor
	{
		public Effect ToTargetEffect(InstanceManager instances)
		{
			return instances.Acquire<ChooseTargetBlockingEffect>(true);
		}
	}
}
