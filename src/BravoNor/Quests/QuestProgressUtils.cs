/*
 * Reads and updates a player's quest state for the UI and flow code. Progress state and per-event
 * progress come from QuestProgressProvider. QuestDataService supplies the event goals that turn
 * stored progress into ReadyForCompletion, and ClientQuestHolder supplies client records for hero
 * and type lookups. Linear progression is kept as user tags of type LinearQuestCompletions, one
 * per quest id. It is read step by step against the active step list in HeroesQuestSettings and
 * written back through UserService.
 */
using System.Collections.Generic;
using BravoNor.Game;
using BravoNor.Engine.Data;
using static BravoNor.Engine.Data.QuestProgression;
using BravoNor.Identity;

namespace BravoNor.Quests
{
    public class QuestProgressUtils
    {
        public QuestProgressUtils()
        {
        }

        [Inject]
        public QuestProgressProvider QuestProgressProvider
        {
            private get;
            set;
        }

        [Inject]
        public QuestProvider QuestProvider
        {
            private get;
            set;
        }

        [Inject]
        public QuestDataService QuestDataService
        {
            private get;
            set;
        }

        [Inject]
        public ClientQuestHolder ClientQuestHolder
        {
            private get;
            set;
        }

        [Inject]
        public UserService UserService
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

        // Overridable for testing
        public virtual bool IsQuestCompleted(string questId)
        {
            // Compares only the stored state, without the goal check done by
            // GetUpdatedProgressionState.
            ProgressionState progressionState = QuestProgressProvider.GetPlayerQuestProgressionState(questId);
            return progressionState == ProgressionState.Completed;
        }

        /// <summary>
        /// Only these three states can still advance, and every other state is treated as not
        /// progressable.
        /// </summary>
        public bool IsProgressable(ProgressionState currentState)
        {
            return currentState == ProgressionState.None ||
                   currentState == ProgressionState.InProgress ||
                   currentState == ProgressionState.LockedInProgress;
        }

        /// <summary>
        /// Uses the updated state, so a quest stored as None whose progress already meets a goal
        /// counts as ReadyForCompletion and is not reported as new.
        /// </summary>
        public virtual bool HasNewQuests()
        {
            List<string> quests = QuestProvider.GetActiveQuests();
            foreach (string questId in quests)
            {
                ProgressionState progressionState = GetUpdatedProgressionState(questId);
                if (progressionState == ProgressionState.None)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Goes through GetUpdatedProgressionState, so a quest whose progress has reached a goal is
        /// no longer progressable.
        /// </summary>
        public virtual bool CanProgress(string questId)
        {
            ProgressionState progressionState = GetUpdatedProgressionState(questId);
            return IsProgressable(progressionState);
        }

        // Overridable for testing
        public virtual ProgressionState GetUpdatedProgressionState(string questId)
        {
            // States that cannot progress are returned as stored, with no further lookup.
            ProgressionState progressionState = QuestProgressProvider.GetPlayerQuestProgressionState(questId);
            if (IsProgressable(progressionState))
            {
                // With no progress list at all, the stored state is returned unchanged.
                List<QuestEventProgression> currentProgress = QuestProgressProvider.GetPlayerQuestProgress(questId);
                if (currentProgress != null)
                {
                    QuestConfig quest = this.QuestDataService.GetQuest(questId);
                    bool anyQuestCompleted = false;
                    foreach (QuestEventConfig questEvent in quest.QuestEvents)
                    {
                        // Only this event's own progress entry counts toward its goal.
                        QuestEventProgression matchingEvent = currentProgress.Find((evt) => evt.EventName == questEvent.EventId && evt.Progress >= questEvent.GetGoal());
                        // One event meeting its goal is enough. With goals A=3 and B=5 and
                        // progress A=3, B=1, the result is ReadyForCompletion.
                        anyQuestCompleted |= matchingEvent != null;
                    }
                    return anyQuestCompleted ? ProgressionState.ReadyForCompletion : progressionState;
                }
            }
            return progressionState;
        }

        // Overridable for testing
        public virtual int GetTotalQuestProgress(string questId)
        {
            // Sums raw progress across all entries with no cap at each goal, so A=4 and B=1 give
            // 5. A null list gives 0.
            int total = 0;
            List<QuestEventProgression> currentProgress = QuestProgressProvider.GetPlayerQuestProgress(questId);
            if (currentProgress != null)
            {
                for (int i = 0, ii = currentProgress.Count; i < ii; i++)
                {
                    total += currentProgress[i].Progress;
                }
            }
            return total;
        }

        // Overridable for testing
        public virtual bool IsHeroQuest(string questId)
        {
            // Returns the stored type of the first record with a matching id, so a record holding
            // QuestType.Unknown yields false, and an id with no record also yields false.
            for (int i = 0, ii = this.ClientQuestHolder.Quests.Count; i < ii; ++i)
            {
                ClientQuestData clientQuestData = this.ClientQuestHolder.Quests[i];
                if (clientQuestData.Id == questId)
                {
                    return clientQuestData.QuestType == QuestType.Hero;
                }
            }
            return false;
        }

        // ======================================= LINEAR QUEST PROGRESSION ======================================= //

        public virtual int GetLinearQuestProgress()
        {
            // Returns the number of leading steps that are complete.
            LinearQuestProgression linearQuestProgression = this.HeroesQuestSettings.GetActiveLocalQuestProgression();
            int questProgress = linearQuestProgression.Quests2.Count;
            for (int i = 0; i < questProgress; i++)
            {
                bool isLinearQuestComplete = false;
                // Each step holds alternative quest ids. A LinearQuestCompletions tag of at least 1 on any one
                // of them completes the step.
                foreach (string questId in linearQuestProgression.Quests2[i].QuestIds)
                {
                    const int questThreshold = 1;
                    int count = UserService.GetTagValue(DynamicTagType.LinearQuestCompletions, questId);
                    if (count < questThreshold)
                    {
                        continue;
                    }
                    isLinearQuestComplete = true;
                    break;
                }
                if (!isLinearQuestComplete)
                {
                    // Later steps are not checked. With four steps where steps 0 and 1 are done
                    // and step 2 is not, the result is 2 even if step 3 is done.
                    return i;
                }
            }
            // Reached only when every step is complete, and an empty step list gives 0.
            return questProgress;
        }

        /// <summary>
        /// The first record with a matching id wins, and an unknown id gives an empty string.
        /// </summary>
        public virtual string GetTargetHero(string questId)
        {
            for (int i = 0, ii = this.ClientQuestHolder.Quests.Count; i < ii; ++i)
            {
                ClientQuestData clientQuestData = this.ClientQuestHolder.Quests[i];
                if (clientQuestData.Id == questId)
                {
                    return clientQuestData.AssociatedHeroId;
                }
            }
            return string.Empty;
        }

        public virtual void UnsafeSetLinearQuestProgress(int progress)
        {
            // Rewrites the tags so GetLinearQuestProgress afterwards returns the given value,
            // clamped to the step count. With progress 2 over three steps, all ids of steps 0 and
            // 1 get 1 and all ids of step 2 get 0.
            LinearQuestProgression linearQuestProgression = this.HeroesQuestSettings.GetActiveLocalQuestProgression();
            for (int i = 0; i < linearQuestProgression.Quests2.Count; ++i)
            {
                foreach (string id in linearQuestProgression.Quests2[i].QuestIds)
                {
                    UnsafeSetTagValue(DynamicTagType.LinearQuestCompletions, id, i < progress ? 1 : 0);
                }
            }
            // UnsafeSetTagValue already saves on each call, and this save follows the full
            // rewrite.
            UserService.Save();
        }

        private void UnsafeSetTagValue(DynamicTagType userTag, string tagId, int value)
        {
            int previous = UserService.GetTagValue(userTag, tagId);
            // Tag is given the difference from the current value rather than the target itself, so
            // a current value of 3 and a target of 1 pass -2.
            int diff = value - previous;
            UserService.Tag(userTag, tagId, diff);
            UserService.Save();
        }
    }
}
