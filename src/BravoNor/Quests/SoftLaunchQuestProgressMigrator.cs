/*
 * Carries older player progress into the quest system by writing user tags. MigrateLinearQuests
 * runs once per user, guarded by a marker tag: for each legacy tag that is set, it marks the quest
 * ids mapped to that tag in the active local progression. MigrateFeatureUnlockQuests can run
 * repeatedly. For each feature-unlock quest it copies the feature-unlock event count and the
 * completed state into tags, but only where those tags are not already positive, and it saves only
 * if something changed.
 */
using BravoNor.Engine;
using BravoNor.Engine.Data;
using BravoNor.Game;
using BravoNor.Identity;
using System.Collections.Generic;

namespace BravoNor.Quests
{
    public class SoftLaunchQuestProgressMigrator : QuestProgressMigrator
    {        
        [Inject]
        public UserService UserService { private get; set; }
        [Inject]
        public QuestProgressProvider QuestProgressProvider { private get; set; }
        [Inject]
        public QuestProgressUtils QuestProgressUtils { private get; set; }
        [Inject]
        public QuestDefinitionUtils QuestDefinitionUtils { private get; set; }
        [Inject]
        public HeroesQuestSettings HeroesQuestSettings { private get; set; }

        public virtual void MigrateLinearQuests()
        {
            if (UserService.GetTagValue(UserTag.SoftLaunchQuestMigrationHasRun) > 0)
            {                
                return;
            }

            LinearQuestProgression progression = HeroesQuestSettings.GetActiveLocalQuestProgression();
            // Walks the enum by integer value from ZMSP_FortunesFolly up to but not including
            // ReservedUserTag1, so the order of values in UserTag decides which tags are checked.
            for (UserTag tag = UserTag.ZMSP_FortunesFolly; tag < UserTag.ReservedUserTag1; tag = (UserTag)((int)tag + 1))
            {
                bool tagValueExists = UserService.GetTagValue(tag) > 0;
                if ( ! tagValueExists)
                {
                    continue;
                }
                
                // One legacy tag can map to several quest ids; each mapping with a matching tag
                // contributes one id.
                IEnumerable<string> questIds = FindLegacyQuestIds(tag, progression);
                foreach (string questId in questIds)
                {
                    // Sets the quest's dynamic tag to 1; a duplicate mapping just sets it again.
                    UserService.Tag(DynamicTagType.Quest, questId, 1);
                }
            }

            // The marker is set and saved only after the loop. If the method stops before this
            // point, it runs in full again next time.
            UserService.Tag(UserTag.SoftLaunchQuestMigrationHasRun, 1);
            UserService.Save();
        }

        private IEnumerable<string> FindLegacyQuestIds(UserTag linearTag, LinearQuestProgression progression)
        {
            List<string> questIds = new List<string> { };

            foreach (LinearQuestProgression.LinearQuestMapping mapping in progression.LegacyQuests)
            {
                if (mapping.Tag == linearTag)
                {
                    questIds.Add(mapping.QuestId);
                }
            }

            return questIds;
        }

        public void MigrateFeatureUnlockQuests()
        {
            bool anyChangesWereMade = false;
            QuestProgress allQuestProgress = QuestProgressProvider.GetAllPlayerProgress();

            foreach (QuestProgression progression in allQuestProgress.Progression)
            {
                string questId = progression.QuestData.Id;
                if (QuestDefinitionUtils.IsFeatureUnlockQuest(questId))
                {
                    // The |= keeps the flag true once any step changes a tag. Both calls always
                    // run, because |= on bools does not short-circuit.
                    anyChangesWereMade |= MigrateProgressData(progression, questId);
                    anyChangesWereMade |= MigrateCompletionData(questId);
                }
            }

            if (anyChangesWereMade)
            {
                UserService.Save();
            }
        }

        private bool MigrateProgressData(QuestProgression questProgress, string questId)
        {
            bool anyChangesWereMade = false;
            for (int i = 0; i < questProgress.EventProgressions.Count; i++)
            {
                string eventId = questProgress.EventProgressions[i].EventName;
                int progress = questProgress.EventProgressions[i].Progress;

                // Only events named FeatureUnlock with a positive count are copied.
                bool isFeatureUnlockEvent = eventId == "FeatureUnlock";
                bool didFeatureUnlockEventOccur = progress > 0;
                // A positive QuestProgress tag means the copy already happened, so re-running
                // writes nothing. For example, an event count of 1 with tag 0 writes 1; later runs
                // see 1 and skip.
                bool migrationRequired = UserService.GetTagValue(DynamicTagType.QuestProgress, questId) <= 0;

                if (isFeatureUnlockEvent && didFeatureUnlockEventOccur && migrationRequired)
                {
                    UserService.Tag(DynamicTagType.QuestProgress, questId, progress);
                    anyChangesWereMade = true;
                }
            }

            return anyChangesWereMade;
        }

        private bool MigrateCompletionData(string questId)
        {
            bool anyChangesWereMade = false;

            // Completion is read from the progression state and recorded once as QuestRedeemed =
            // 1, under the same positive-tag check.
            bool questWasCompleted = QuestProgressUtils.GetUpdatedProgressionState(questId) == QuestProgression.ProgressionState.Completed;
            bool migrationRequired = UserService.GetTagValue(DynamicTagType.QuestRedeemed, questId) <= 0;

            if (questWasCompleted && migrationRequired)
            {
                UserService.Tag(DynamicTagType.QuestRedeemed, questId, 1);
                anyChangesWereMade = true;
            }

            return anyChangesWereMade;
        }
    }
}
