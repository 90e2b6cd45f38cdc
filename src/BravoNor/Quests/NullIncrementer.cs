/*
 * Progress getter that adds nothing for any effect, always returning 0.
 */
using BravoNor.Engine;

namespace BravoNor.Quests
{
	public class NullIncrementer : QuestIncrementGetter
	{
		public int GetIncrement(Effect effect)
		{
			return 0;
		}
	}
}
