/*
 * Declares the queries and the one recorder for feature-unlock quests. It covers which quests are
 * available or not yet unlocked, and per-quest display data: games played before showing, toast
 * text and image, and funnel number. It also has yes/no checks for plant and zombie HQ unlocks,
 * the first and second unlock choices, mulligan, and quest completion.
 */
using System.Collections.Generic;

namespace BravoNor.Quests
{
    public interface FeatureUnlockUtils
    {
        void ConfigureFeatureUnlockProgression(FeatureUnlockQuestProgression featureUnlockProgression);
        int GetGamesPlayedToShowForQuest(string questId);
        List<string> GetFeatureUnlockAvailableQuests();
        List<string> GetAllNotUnlockedFeatureUnlockQuests();
        /// <summary>
        /// Gives back both results through out parameters and returns nothing, so the caller must
        /// supply two string variables.
        /// </summary>
        void GetToastMessageAndImage(string questId, out string toastMessage, out string toastImageName);
        int GetQuestFunnelNumber(string questId);
        void RecordFeatureUnlocked(string questId);
        bool IsPlantHqUnlocked();
        bool ShouldShowZombieHqUnlockSequence();
        bool IsZombieHqUnlocked();
        int GetZombieHqUnlockCount();
        bool ShouldShowFirstZombieUnlockChoice();
        bool ShouldShowSecondZombieUnlockChoice();
        bool ShouldShowFirstPlantUnlockChoice();
        bool ShouldShowSecondPlantUnlockChoice();
        bool IsMulliganUnlocked();
        bool IsFeatureUnlockQuestCompleted(string questId);
    }
}
