/*
 * A component that wraps a cost held as a ModifiableInt, with a floor constant of 0. Pooling
 * zeroes the base value and returns the modifiers, and a deep copy delegates to ModifiableInt,
 * which clones the modifiers.
 */
using BravoNor.Engine.Components.Data;

namespace BravoNor.Engine.Components
{
	public class SunCost : Component, Poolable,DeepCopyable
	{
		public const int SUNCOST_FLOOR = 0;
		public ModifiableInt SunCostValue = new ModifiableInt();

		public void HandleReturnToPool (InstanceManager instanceManager)
		{
			SunCostValue.BaseValue = 0;
			SunCostValue.ReturnModifiersToPool(instanceManager);
		}

		public void DeepCopyFrom(object source, InstanceManager instanceManager)
		{
			SunCostValue.DeepCopyFrom(((SunCost)source).SunCostValue,instanceManager);
		}
	}
}
