/*
 * Decides what kind of quest a client record is and reads facts from its config: whether it
 * unlocks a feature, its summed goal, whether it sits in the active linear progression, and
 * whether finishing it starts the toast queue. Configs come from the injected QuestDataService by
 * quest id, and the linear step list comes from HeroesQuestSettings. Both services are set by
 * injection and must be in place before any method here is called.
 */
using BravoNor.Game;
using BravoNor.Engine.Data;
using static BravoNor.Engine.Data.QuestProgression;

namespace BravoNor.Quests
{
    public class QuestDefinitionUtils
    {
        public QuestDefinitionUtils()
        {
        }

        [Inject]
        public QuestDataService QuestDataService
        {
            private get;
            set;
        }

        [Inject]
        public HeroesQuestSettings HeroesQuestSettings
        {
            private get;
            set;
        }

        /// <summary>
        /// The stored QuestType is trusted unless it is Unknown, in which case the type is derived
        /// from the record and its config.
        /// </summary>
        public QuestType GetAccurateQuestType(ClientQuestData questData)
        {
            if (questData.QuestType == QuestType.Unknown)
            {
                return GetQuestTypeForOldSerializedClientQuest(questData);
            }
            return questData.QuestType;
        }

        /// <summary>
        /// The checks run in order, so a random quest is reported as Random even if its config also
        /// holds a feature unlock event.
        /// </summary>
        private QuestType GetQuestTypeForOldSerializedClientQuest(ClientQuestData questData)
        {
            if (questData.IsRandomQuest())
            {
                return QuestType.Random;
            }
            else if (IsFeatureUnlockQuest(questData.Id))
            {
                return QuestType.FeatureUnlock;
            }

            // Fall back on considering it a Hero quest type (which includes Nemesis)
            return QuestType.Hero;
        }

        // Overridable for testing
        public virtual bool IsFeatureUnlockQuest(string questId)
        {
            // The lookup may return null for an id the client has no config for, and that case
            // yields false.
            QuestConfig quest = this.QuestDataService.GetQuest(questId);
            if (quest == null)
            {
                // Server started sending down feature unlock config for quests which client builds
                // don't have installed. This is expected behavior, just return false for those
                return false;
            }
            return IsFeatureUnlockQuest(quest);
        }

        // Overridable for testing
        public virtual bool IsFeatureUnlockQuest(QuestConfig quest)
        {
            // True as soon as any event is a FeatureUnlockQuestEventConfig, and a quest with no
            // events yields false.
            foreach (QuestEventConfig questEvent in quest.QuestEvents)
            {
                if (questEvent as FeatureUnlockQuestEventConfig != null)
                {
                    return true;
                }
            }
            return false;
        }

        // Overridable for testing
        public virtual int GetTotalQuestGoal(string questId)
        {
            // There is no null check here, unlike IsFeatureUnlockQuest, so the id must resolve to
            // a config.
            QuestConfig quest = this.QuestDataService.GetQuest(questId);
            return GetTotalQuestGoalForConfig(quest);
        }

        /// <summary>
        /// Adds every event's goal, so events with goals 3 and 5 give 8, and a quest with no events
        /// gives 0.
        /// </summary>
        private int GetTotalQuestGoalForConfig(QuestConfig quest)
        {
            int goal = 0;
            for (int i = 0, ii = quest.QuestEvents.Count; i < ii; i++)
            {
                goal += quest.QuestEvents[i].GetGoal();
            }
            return goal;
        }

        /// <summary>
        /// Each step lists alternative quest ids, and the quest counts if it appears in any id list
        /// of any step.
        /// </summary>
        public virtual bool IsInLinearProgression(string questId)
        {
            LinearQuestProgression LinearQuestProgression = this.HeroesQuestSettings.GetActiveLocalQuestProgression();
            foreach (LinearQuestProgression.LinearQuestMapping2 mapping in LinearQuestProgression.Quests2)
            {
                foreach (string mappingQuestId in mapping.QuestIds)
                {
                    if (mappingQuestId == questId) return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns true only when none of the quest's events could be completed in combat.
        /// </summary>
        public bool DoesQuestCompletionStartQuestToastQueue(string questId)
        {
            bool questCanBeCompletedInCombat = CanBeCompletedInCombat(questId);
            return !questCanBeCompletedInCombat;
        }

        private bool CanBeCompletedInCombat(string questId)
        {
            QuestConfig quest = this.QuestDataService.GetQuest(questId);
            foreach (QuestEventConfig questEvent in quest.QuestEvents)
            {
                if (questEvent.CouldBeCompletedInCombat())
                {
                    return true;
                }
            }
            return false;
        }
    }
}
