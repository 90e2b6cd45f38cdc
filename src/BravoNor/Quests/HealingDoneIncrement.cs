/*
 * Reports a heal effect's HealAmount as quest progress; any other Effect type fails the cast.
 */
using BravoNor.Engine;
using BravoNor.Engine.Effects;

namespace BravoNor.Quests
{
	public class HealingDoneIncrement : QuestIncrementGetter
	{
		public int GetIncrement(Effect effect)
		{
			return ((HealEffect)effect).HealAmount;
		}
	}
}
