/*
 * Serializable settings for feature unlock quests: a master switch, a cap on how many unlock
 * quests are offered at once, and an ordered list that maps each quest to its games-played
 * threshold, dependency and toast.
 */
using System.Collections.Generic;

namespace BravoNor.Quests
{
    [System.Serializable]
    public class FeatureUnlockQuestProgression
    {
        public bool QuestsEnabled;
        public int MaxActiveQuests = 1;
        public int TestOverrideReminderDelay = -1;

        public List<FeatureUnlockQuestMapping> Quests;

        [System.Serializable]
        public class FeatureUnlockQuestMapping
        {
            public int GamesPlayedToShow;
            public bool IsDependsOnPrevious;
            public string QuestId;
            public string ToastMessage;
            public string ToastImageName;
            public int FunnelNumber;
        }
    }
}
