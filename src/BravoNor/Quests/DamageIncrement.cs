/*
 * Reports a damage effect's DamageAmount as quest progress; any other Effect type throws
 * InvalidCastException.
 */
using BravoNor.Engine;
using BravoNor.Engine.Effects;

namespace BravoNor.Quests
{
	public class DamageIncrement : QuestIncrementGetter
	{
		public int GetIncrement(Effect effect)
		{
			return ((DamageEffect)effect).DamageAmount;
		}
	}
}
