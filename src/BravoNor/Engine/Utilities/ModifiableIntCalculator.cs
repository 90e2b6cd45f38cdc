/*
 * Works out the current value of a ModifiableInt: the base value plus the additive amount of each
 * modifier whose activation time is Immediate, ignoring all others. For example, base 3 with an
 * Immediate +2 and another +5 gives 5.
 */
using BravoNor.Engine.Components.Data;

namespace BravoNor.Engine.Utilities
{
	public static class ModifiableIntCalculator
	{
		public static int CalculateValue(ModifiableInt modInt)
		{
			int modifiedValue = modInt.BaseValue;
            for (int i = 0; i < modInt.Modifiers.Count; i++) {
				IntModifier modifier = modInt.Modifiers[i];
				if (modifier.ActivationTime == ActivationTime.Immediate)
				{
					modifiedValue += modifier.AdditiveAmount;
				}
			}

			return modifiedValue;
		}
	}
}
