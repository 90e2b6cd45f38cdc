/*
 * Keeps quest progress in two injected holders: a full progress set and a delta set. Creating,
 * clearing and resetting a quest apply to both sets, and recording progress adds the same amount
 * to both, creating the delta entry from the full entry's quest data when the delta lacks it.
 * Lookups, state changes and reward-display flags use only the full set. PersistPlayerProgress
 * writes both sets through their persisters, while UnsafeClearAllProgress writes empty sets and
 * drives every quest user tag to zero.
 */
using System.Collections.Generic;
using UnityEngine;
using BravoNor.Engine.Data;
using strange.extensions.context.impl;
using System;
using BravoNor.Engine;

namespace BravoNor.Quests
{
    public class QuestProgressProviderImpl : QuestProgressProvider
    {
        public QuestProgressProviderImpl()
        { }

        [Inject]
        public LocalQuestProgressPersister LocalQuestProgressPersister
        { private get; set; }

        [Inject]
        public LocalQuestProgressDeltaPersister LocalQuestProgressDeltaPersister
        { private get; set; }

        [Inject]
        public QuestProgressHolder QuestProgressHolder
        { private get; set; }

        [Inject]
        public QuestProgressDeltaHolder QuestProgressDeltaHolder
        { private get; set; }
        
        [Inject]
        public BravoNor.Identity.UserService UserService
        { private get; set; }

        public QuestProgress GetAllPlayerProgress()
        {
            return QuestProgressHolder.GetProgress();
        }

        /// <summary>
        /// Scans linearly by quest id and returns the first match, or null when no entry has that
        /// id. A matching entry with a null EventProgressions gets an empty list, so every caller
        /// can add events without a null check.
        /// </summary>
        public QuestProgression GetQuestProgression(string questId, QuestProgress playerProgress)
        {
            for (int i = 0; i < playerProgress.Progression.Count; i++)
            {
                QuestProgression progression = playerProgress.Progression[i];
                if (progression.QuestData.Id == questId)
                {
                    if (progression.EventProgressions == null)
                    {
                        progression.EventProgressions = new List<QuestEventProgression>();
                    }
                    return progression;
                }
            }
            return null;
        }

        private QuestProgression GetQuestProgression(string questId)
        {
            return GetQuestProgression(questId, QuestProgressHolder.GetProgress());
        }
        
        private QuestProgression GetQuestProgressionDelta(string questId)
        {
            return GetQuestProgression(questId, QuestProgressDeltaHolder.GetProgress());
        }

        /// <summary>
        /// Returns the entry's own list, so changes made by the caller land directly in the held
        /// progress; null means the quest is not in the full set.
        /// </summary>
        public List<QuestEventProgression> GetPlayerQuestProgress(string questId)
        {
            QuestProgression progression = GetQuestProgression(questId);
            if (progression != null)
            {
                return progression.EventProgressions;
            }
            return null;
        }

        /// <summary>
        /// A quest with no entry is reported as Completed rather than as an error or a separate
        /// missing state.
        /// </summary>
        public QuestProgression.ProgressionState GetPlayerQuestProgressionState(string questId)
        {
            QuestProgression progression = GetQuestProgression(questId);
            if (progression != null)
            {
                return progression.State;
            }
            return QuestProgression.ProgressionState.Completed;
        }

        /// <summary>
        /// Changes only the full set and does nothing when the quest has no entry there.
        /// </summary>
        public void SetQuestProgressionState(string questId, QuestProgression.ProgressionState progressState)
        {
            QuestProgression progression = GetQuestProgression(questId);
            if (progression != null)
            {
                progression.State = progressState;
            }
        }

        public void MarkRewardsDisplayed(string questId)
        {
            QuestProgression progression = GetQuestProgression(questId);
            if (progression != null)
            {
                progression.RewardDisplayed = true;
            }
        }

        /// <summary>
        /// A missing quest counts as displayed, which matches its being reported as Completed.
        /// </summary>
        public bool HasBeenDisplayed(string questId)
        {
            QuestProgression progression = GetQuestProgression(questId);
            return progression == null || progression.RewardDisplayed;
        }

        /// <summary>
        /// Calling this again is harmless: a set that already holds the quest keeps its existing
        /// entry and progress.
        /// </summary>
        public void CreateQuestProgression(ClientQuestData questData)
        {
            QuestProgress playerProgress = QuestProgressHolder.GetProgress();
            CreateQuestProgression(questData, playerProgress);
            QuestProgress deltaProgress = QuestProgressDeltaHolder.GetProgress();
            CreateQuestProgression(questData, deltaProgress);
        }
        
        /// <summary>
        /// Returns the existing entry if found, otherwise adds a new InProgress entry with no
        /// events yet; no duplicate is ever added by this path.
        /// </summary>
        private QuestProgression CreateQuestProgression(ClientQuestData questData, QuestProgress playerProgress)
        {
            QuestProgression progression = GetQuestProgression(questData.Id, playerProgress);
            if (progression == null)
            {
                progression = new QuestProgression
                {
                    QuestData = questData,
                    State = QuestProgression.ProgressionState.InProgress
                };
                playerProgress.Progression.Add(progression);
            }
            return progression;
        }
        
        /// <summary>
        /// Example: the full entry has "kill" at 3 and the delta set lacks the quest, so recording
        /// 2 gives full "kill" 5 and a new delta entry with "kill" 2. If the quest is absent from
        /// the full set, no delta entry is created, but an existing delta entry still receives the
        /// amount.
        /// </summary>
        public void RecordPlayerProgress(string questId, string eventId, int progress)
        {
            QuestProgression progression = GetQuestProgression(questId);
            RecordIndividualQuestProgress(eventId, progress, progression);
            QuestProgression deltaProgression = GetQuestProgressionDelta(questId);
            if (deltaProgression == null && progression != null)
            {
                deltaProgression = CreateQuestProgression(progression.QuestData, QuestProgressDeltaHolder.GetProgress());
            }
            RecordIndividualQuestProgress(eventId, progress, deltaProgression);
        }

        /// <summary>
        /// Adds to the stored count rather than replacing it; an unseen event name starts at zero,
        /// and a negative amount lowers the count.
        /// </summary>
        private void RecordIndividualQuestProgress(string eventId, int progress, QuestProgression individualQuestProgress)
        {
            if (individualQuestProgress == null)
            {
                return;
            }
            List<QuestEventProgression> eventProgressions = individualQuestProgress.EventProgressions;
            QuestEventProgression eventProgression = eventProgressions.Find(evt => evt.EventName == eventId);
            if (eventProgression == null)
            {
                eventProgression = new QuestEventProgression { EventName = eventId };
                individualQuestProgress.EventProgressions.Add(eventProgression);
            }
            eventProgression.Progress += progress;
        }
        
        /// <summary>
        /// Until this runs, changes live only in the holders.
        /// </summary>
        public void PersistPlayerProgress()
        {
            LocalQuestProgressPersister.Write(QuestProgressHolder.GetProgress());
            LocalQuestProgressDeltaPersister.Write(QuestProgressDeltaHolder.GetProgress());
        }

        /// <summary>
        /// Writes empty sets straight to both persisters without touching the holders, then walks
        /// the tag range from first to last inclusive.
        /// </summary>
        public void UnsafeClearAllProgress()
        {
            LocalQuestProgressPersister.Write(new QuestProgress());
            LocalQuestProgressDeltaPersister.Write(new QuestProgress());
            for (UserTag userTag = UserTag.QuestTagFirst; userTag <= UserTag.QuestTagLast; userTag++)
            {
                UnsafeSetTagValue(userTag, 0);
            }
        }

        /// <summary>
        /// The user service takes a change rather than a target, so the difference is applied:
        /// current 7 and target 0 give Tag(-7). Saves after each tag.
        /// </summary>
        private void UnsafeSetTagValue(UserTag userTag, int value)
        {
            int currentValue = UserService.GetTagValue(userTag);
            int difference = value - currentValue;
            UserService.Tag(userTag, difference);
            UserService.Save();
        }

        /// <summary>
        /// Removes only the first entry with this id from each set.
        /// </summary>
        public void ClearProgress(string questId)
        {
            QuestProgress playerProgress = QuestProgressHolder.GetProgress();
            ClearProgress(questId, playerProgress);
            QuestProgress deltaProgress = QuestProgressDeltaHolder.GetProgress();
            ClearProgress(questId, deltaProgress);
        }

        private void ClearProgress(string questId, QuestProgress playerProgress)
        {
            QuestProgression progression = GetQuestProgression(questId, playerProgress);
            if (progression != null)
            {
                playerProgress.Progression.Remove(progression);
            }
        }

        /// <summary>
        /// Sets every event count to zero while keeping the entry and its state.
        /// </summary>
        public void ResetLocalFeatureUnlockProgress(string questId)
        {
            QuestProgress playerProgress = QuestProgressHolder.GetProgress();
            ResetLocalFeatureUnlockProgress(questId, playerProgress);
            QuestProgress deltaProgress = QuestProgressDeltaHolder.GetProgress();
            ResetLocalFeatureUnlockProgress(questId, deltaProgress);
        }
        /// <summary>
        /// Checks the full set only; a quest present only in the delta set gives false.
        /// </summary>
        public bool HasQuest(string questId)
        {
            QuestProgression progression = GetQuestProgression(questId);
            return progression != null;
        }

        private void ResetLocalFeatureUnlockProgress(string questId, QuestProgress playerProgress)
        {
            QuestProgression progression = GetQuestProgression(questId, playerProgress);
            if (progression != null)
            {
                // EventProgressions cannot be null here, because GetQuestProgression assigns an
                // empty list when it finds one missing.
                for (int i = 0; i < progression.EventProgressions.Count; i++)
                {
                    progression.EventProgressions[i].Progress = 0;
                }
            }
        }
    }
}
