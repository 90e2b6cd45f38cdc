/*
 * Unlocks the achievement mapped to a completed quest. It asks QuestAchievementMonitor for the
 * quest's achievement and, when one exists, passes it to IAchievementManager.Unlock, logging each
 * step on the QUESTS channel.
 */
using BravoNor.Common;
using BravoNor.Engine;
namespace BravoNor.Quests
{
	public class QuestAchievementUnlockChecker
	{
		[Inject]
		public QuestAchievementMonitor QuestAchievementMonitor { private get; set; }
		
		[Inject]
		public IAchievementManager AchievementManager { private get; set; }
		
		[Inject]
		public ChannelLogger Logger { private get; set; }
		
		public QuestAchievementUnlockChecker()
		{
		}
		
		public virtual void CheckUnlockForCompletedQuest(string questId)
		{
			Logger.LogVerbose("QUESTS", string.Format("Checking for achievement for quest '{0}'", questId));
			Achievement? achievementForQuest = QuestAchievementMonitor.GetAchievementForQuest(questId);
			// A quest with no mapping only logs. The early return keeps the not-found message from
			// appearing after an unlock.
			if (achievementForQuest != null)
			{
				Logger.LogVerbose("QUESTS", string.Format("Unlocking achievement '{0}'", achievementForQuest.Value));
				AchievementManager.Unlock(achievementForQuest.Value);
				return;
			}
			Logger.LogVerbose("QUESTS", string.Format("No achievement associated with '{0}'", questId));
		}
	}
}
