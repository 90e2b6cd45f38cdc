/*
 * Reports GainSunEffect.Amount as progress; any other Effect type fails the cast with
 * InvalidCastException.
 */
using BravoNor.Engine;
using BravoNor.Engine.Effects;

namespace BravoNor.Quests
{
	public class SunGainedIncrement : QuestIncrementGetter
	{
		public int GetIncrement(Effect effect)
		{
			return ((GainSunEffect)effect).Amount;
		}
	}
}
