/*
 * Recomputes a ModifiableInt's value by applying its modifiers in list order to BaseValue. Each
 * modifier's AdditiveAmount is rewritten with the delta FloorDeltaCalculator returns, given the
 * modifier's OriginalAmount, the running total and 0.
 */
using BravoNor.Engine.Components;
using BravoNor.Engine.Components.Data;
using BravoNor.Engine;
using BravoNor.Engine.Queries;

namespace BravoNor.Core.Systems.Utilities
{
	public class BuffRecalculator
	{
		public virtual int RecalculateBuffs(ModifiableInt modifiable)
		{
			int rawValue = modifiable.BaseValue;
			for (int i = 0; i < modifiable.Modifiers.Count; ++i)
			{
				IntModifier modifier = modifiable.Modifiers[i];
				// Each modifier sees the total left by the ones before it, so their order can
				// change the result.
				int floorDelta = FloorDeltaCalculator.FloorDelta(modifier.OriginalAmount, rawValue, 0);
				modifier.AdditiveAmount = floorDelta;
				rawValue += floorDelta;
			}
			return rawValue;
		}
	}
}
