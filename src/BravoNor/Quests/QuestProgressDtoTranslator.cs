/*
 * Converts quest progress in both directions for the server sync. ToDto flattens each quest's
 * per-event counts into plain records and skips feature-unlock quests, so those are never sent.
 * FromDto writes the counts from a server reply back into an existing progress object. It applies
 * both the listed quests and each chain's active quest through the same UpdateProgress step, then
 * returns the object it was given, changed in place.
 */
using BravoNor.Core.Utilities;
using BravoNor.Engine.Data;

namespace BravoNor.Quests
{
    public class QuestProgressDtoTranslator
    {
        [Inject]
        public QuestProgressProvider QuestProgressProvider { private get; set; }
        [Inject]
        public QuestDataService QuestDataService { private get; set; }
        [Inject]
        public QuestDefinitionUtils QuestDefinitionUtils { private get; set; }

        public virtual QuestProgressDto ToDto(QuestProgress progress)
        {
            QuestProgressDto questProgressDto = new QuestProgressDto();
            for (int i = 0; i < progress.Progression.Count; i++)
            {
                QuestProgression individualProgress = progress.Progression[i];

                string questId = individualProgress.QuestData.Id;
                // Feature-unlock quests are left out of the request entirely, not sent with empty
                // progress.
                if (QuestDefinitionUtils.IsFeatureUnlockQuest(questId))
                {
                    continue;
                }
                
                IndividualQuestProgressDto individualProgressDto = CreateIndividualQuestDto(individualProgress, questProgressDto);
                AddProgressToDto(individualProgress, individualProgressDto);
            }
            return questProgressDto;
        }

        /// <summary>
        /// The record is added to the outer list before any progress is filled in, so a quest with
        /// no event progressions still appears with just its id.
        /// </summary>
        private static IndividualQuestProgressDto CreateIndividualQuestDto(QuestProgression individualProgress, QuestProgressDto questProgressDto)
        {
            IndividualQuestProgressDto individualProgressDto = new IndividualQuestProgressDto { QuestId = individualProgress.QuestData.Id };
            questProgressDto.QuestProgress.Add(individualProgressDto);
            return individualProgressDto;
        }

        /// <summary>
        /// Copies counts in list order, so Progress index e matches event e of the quest. For
        /// example, events with progress 3 and 0 become [3, 0].
        /// </summary>
        private static void AddProgressToDto(QuestProgression individualProgress, IndividualQuestProgressDto individualProgressDto)
        {
            if (individualProgress.EventProgressions == null)
            {
                // Intentionally allowing progress to remain null;
                return;
            }
            
            for (int e = 0; e < individualProgress.EventProgressions.Count; e++)
            {
                QuestEventProgression eventProgress = individualProgress.EventProgressions[e];
                individualProgressDto.Progress.Add(eventProgress.Progress);
            }
        }

        public virtual QuestProgress FromDto(AwardedQuests updatedQuestProgress, QuestProgress currentQuestProgress)
        {
            for (int i = 0; i < updatedQuestProgress.Quests.Count; i++)
            {
                IndividualQuest updatedQuest = updatedQuestProgress.Quests[i];
                UpdateProgress(currentQuestProgress, updatedQuest);
            }
            foreach (var kvp in updatedQuestProgress.Chains)
            {
                // Chains whose Active entry is null or is not an IndividualQuest are skipped. The
                // pattern also binds the value used in the call below.
                if (!(kvp.Value.Active is IndividualQuest updatedQuest))
                {
                    continue;
                }

                UpdateProgress(currentQuestProgress, updatedQuest);
            }
            return currentQuestProgress;
        }

        private void UpdateProgress(QuestProgress currentQuestProgress, IndividualQuest updatedQuest)
        {
            QuestProgression individualProgress = QuestProgressProvider.GetQuestProgression(updatedQuest.Id, currentQuestProgress);
            // Quests the player has no local progression for are ignored.
            if (individualProgress == null)
            {
                return;
            }
            for (int e = 0; e < updatedQuest.Progress.Count; e++)
            {
                // When the server reports more events than are stored locally, the missing entries
                // are appended, named after the quest config's event at that index. For example,
                // local holds 1 event and the server sends [5, 2]: index 0 is overwritten with 5,
                // and index 1 is created from QuestEvents[1] and set to 2. EventProgressions must
                // be non-null here.
                if (individualProgress.EventProgressions.Count <= e)
                {
                    QuestConfig questConfig = QuestDataService.GetQuest(updatedQuest.Id);
                    string eventId = questConfig.QuestEvents[e].EventId;
                    individualProgress.EventProgressions.Add(new QuestEventProgression{ EventName = eventId });
                }
                
                individualProgress.EventProgressions[e].Progress = updatedQuest.Progress[e];
            }
        }
    }
}
