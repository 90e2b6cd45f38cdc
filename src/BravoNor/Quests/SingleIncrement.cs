/*
 * Counts every matching effect as exactly one unit of quest progress.
 */
using BravoNor.Engine;

namespace BravoNor.Quests
{
	public class SingleIncrement : QuestIncrementGetter
	{
		public int GetIncrement(Effect effect)
		{
			return 1;
		}
	}
}
