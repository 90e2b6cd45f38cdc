/*
 * Holds the quest-to-achievement lookup built from a QuestAchievementMappingList and answers which
 * achievement, if any, belongs to a quest id.
 */
using System.Collections.Generic;
using BravoNor.Common;
using BravoNor.Engine;
namespace BravoNor.Quests
{
	public class QuestAchievementMonitor
	{
		[Inject]
		public ChannelLogger Logger { private get; set; }
		
		private readonly Dictionary<string, Achievement> QuestAchievementMap = new Dictionary<string, Achievement>();
		public QuestAchievementMonitor()
		{
		}
		
		public void SetQuestAchievementMapping(QuestAchievementMappingList questAchievementMappingList)
		{
			// Clearing first makes each call replace the map rather than merge into it. A repeated
			// QuestId in the list makes Dictionary.Add throw, which leaves only the entries added
			// before it.
			QuestAchievementMap.Clear();
			foreach (QuestToAchievementMapping mapping in questAchievementMappingList.Mappings)
			{
				Logger.LogVerbose("QUESTS", string.Format("Adding achievement {0} for quest {1}", mapping.Achievement, mapping.QuestId));
				QuestAchievementMap.Add(mapping.QuestId, mapping.Achievement);
			}
		}
		
		public Achievement? GetAchievementForQuest(string questId)
		{
			Achievement achievement;
			if (QuestAchievementMap.TryGetValue(questId, out achievement))
			{
				return new Achievement?(achievement);
			}
			return null;
		}
	}
}
