/*
 * Keeps a list of quest progress records. Each record holds a quest's state and progress before
 * and after, the total needed to complete, its reward, and a hero id for hero quests.
 */
using System.Collections.Generic;
using BravoNor.Engine.Data;

namespace BravoNor.Quests
{
    public interface QuestProgressRecordHistory
    {
        void AddRecord( string questId,
            string heroIdIfHeroQuest,
            QuestProgression.ProgressionState initialState,
            int initialProgress,
            QuestProgression.ProgressionState finalState,
            int finalProgress,
            int totalProgressRequiredToComplete,
            QuestReward questReward );

        List<QuestProgressRecord> GetRecordList();
        void Clear();
    }
}
