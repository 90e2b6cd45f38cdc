/*
 * Reads and writes the player's quest progress. It covers whole-player progress, progression per
 * quest, event progress and progression state, and flags for whether rewards were displayed. It
 * also creates, records, persists and clears progress, and checks whether a quest is held.
 */
using System.Collections.Generic;
using BravoNor.Engine;
using BravoNor.Engine.Data;
using BravoNor.Identity;

namespace BravoNor.Quests
{
    public interface QuestProgressProvider
    {
        QuestProgress GetAllPlayerProgress();
        QuestProgression GetQuestProgression( string questId, QuestProgress playerProgress );
        List<QuestEventProgression> GetPlayerQuestProgress( string questId );
        QuestProgression.ProgressionState GetPlayerQuestProgressionState( string questId );
        void SetQuestProgressionState( string questId, QuestProgression.ProgressionState progressState );
        void CreateQuestProgression( ClientQuestData questData );
        /// <summary>
        /// Records a progress count for one event of one quest, keyed by both ids.
        /// </summary>
        void RecordPlayerProgress( string questId, string eventId, int progress );
        void MarkRewardsDisplayed( string questId );
        bool HasBeenDisplayed( string questId );
        void PersistPlayerProgress();

        /// <summary>
        /// Clears progress for every quest at once, unlike ClearProgress, which takes one quest id.
        /// </summary>
        void UnsafeClearAllProgress();
        void ClearProgress( string questId );
        void ResetLocalFeatureUnlockProgress( string questId );
        bool HasQuest( string questId );
    }
}
