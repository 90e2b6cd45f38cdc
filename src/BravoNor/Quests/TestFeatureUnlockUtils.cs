/*
 * A FeatureUnlockUtils implementation with fixed answers and no state. Lists come back new and
 * empty, counts are zero, out values are null, and the configure and record methods do nothing. It
 * reports the plant and zombie HQs and mulligan as unlocked and every feature-unlock quest as
 * completed. All unlock-choice prompts and the zombie HQ unlock sequence return false.
 */
using System.Collections.Generic;

namespace BravoNor.Quests
{
    public class TestFeatureUnlockUtils : FeatureUnlockUtils
    {
        public void ConfigureFeatureUnlockProgression(FeatureUnlockQuestProgression featureUnlockProgression)
        {
        }

        public int GetGamesPlayedToShowForQuest(string questId)
        {
            return 0;
        }

        /// <summary>
        /// A new list on each call, so a caller may change it without affecting later calls.
        /// </summary>
        public List<string> GetFeatureUnlockAvailableQuests()
        {
            return new List<string>();
        }

        public List<string> GetAllNotUnlockedFeatureUnlockQuests()
        {
            return new List<string>();
        }

        /// <summary>
        /// Both outputs are null, so callers receive no toast message or image.
        /// </summary>
        public void GetToastMessageAndImage(string questId, out string toastMessage, out string toastImageName)
        {
            toastMessage = null;
            toastImageName = null;
        }
        
        public int GetQuestFunnelNumber(string questId)
        {
            return 0;
        }

        public void RecordFeatureUnlocked(string questId)
        {
            
        }

        public bool IsPlantHqUnlocked()
        {
            return true;
        }

        public bool ShouldShowZombieHqUnlockSequence()
        {
            return false;
        }

        public bool IsZombieHqUnlocked()
        {
            return true;
        }

        public int GetZombieHqUnlockCount()
        {
            return 0;
        }

        public bool ShouldShowFirstZombieUnlockChoice()
        {
            return false;
        }

        public bool ShouldShowSecondZombieUnlockChoice()
        {
            return false;
        }

        public bool ShouldShowFirstPlantUnlockChoice()
        {
            return false;
        }

        public bool ShouldShowSecondPlantUnlockChoice()
        {
            return false;
        }

        public bool IsMulliganUnlocked()
        {
            return true;
        }

        public bool IsFeatureUnlockQuestCompleted(string questId)
        {
            return true;            
        }
    }
}
