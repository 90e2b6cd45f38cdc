/*
 * Holds quest progress snapshots from before and after a game, and derives the reward packs due
 * from quests that finished.
 */
using System.Collections.Generic;
using BravoNor.Engine.Data;

namespace BravoNor.Quests
{
    public class GameOverQuestProgressModel
    {
        public List<QuestProgressInfo> OldQuestProgress = new List<QuestProgressInfo>();
        public List<QuestProgressInfo> NewQuestProgress = new List<QuestProgressInfo>();

        /// <summary>
        /// Return a list of pack ids that should be attempted to be delivered from the GameOver quest model.
        /// </summary>
        public virtual List<string> FindPackRewardsFromCompletedQuests()
        {
            // Packs from every Completed entry in NewQuestProgress are concatenated in list order;
            // duplicates are kept, and Redeemed or other states add nothing. Example: two
            // completed quests with packs [a] and [a, b] give [a, a, b].
            var packIds = new List<string>();

            foreach (var questProgress in NewQuestProgress)
            {
                bool completedQuest = questProgress.State == QuestProgression.ProgressionState.Completed;
                if (completedQuest)
                {
                    packIds.AddRange(questProgress.QuestReward.pack);
                }
            }

            return packIds;
        }

        public struct QuestProgressInfo
        {
            public string QuestId;
            public int Progress;
            public QuestProgression.ProgressionState State;
            public QuestReward QuestReward;
            public string HeroIdIfHeroQuest;
        }
    }
}
