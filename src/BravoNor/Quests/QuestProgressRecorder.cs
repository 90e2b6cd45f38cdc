/*
 * Applies one progress event to a quest the player holds, saves the new progress and state, and
 * adds a before-and-after record to the shared record history. RecordQuestProgress drops unknown
 * quests. UpdateAndSaveProgress snapshots the state and total progress, lets
 * RecordProgressAndUpdateState store the event, recompute and persist the state, then reads the
 * totals again. Only a move into UnTurnedIn counts as completion; it stamps the last-completed
 * date on the user and runs the achievement unlock check.
 */
using BravoNor.Engine;
using BravoNor.Engine.Data;
using static BravoNor.Engine.Data.QuestProgression;
using BravoNor.Identity;
using BravoNor.Multiplayer.Networking;

namespace BravoNor.Quests
{
    public class QuestProgressRecorder
    {
        [Inject]
        public QuestProgressProvider QuestProgressProvider { private get; set; }
        [Inject]
        public QuestProgressUtils QuestProgressUtils { private get; set; }
        [Inject]
        public QuestDefinitionUtils QuestDefinitionUtils { private get; set; }
        [Inject]
        public UserService UserService { private get; set; }
        [Inject]
        public DateTimeFactory DateTimeFactory { private get; set; }
        [Inject]
        public QuestProgressRecordHistory QuestProgressRecordHistory { private get; set; }
        [Inject]
        public QuestProvider QuestProvider { private get; set; }
        [Inject]
        public ChannelLogger ChannelLogger { private get; set; }
        [Inject]
        public QuestAchievementUnlockChecker QuestAchievementUnlockChecker { private get; set; }

        public virtual void RecordQuestProgress(string questId, string eventId, int progress)
        {
            ChannelLogger.LogVerbose("QUESTS", "Recording " + progress + " for quest " + questId);
            // Events for quests the provider does not hold are logged and otherwise dropped, with
            // nothing saved or recorded.
            bool hasQuest = QuestProgressProvider.HasQuest(questId);
            if (hasQuest)
            {
                UpdateAndSaveProgress(questId, eventId, progress);
            }
        }

        private void UpdateAndSaveProgress(string questId, string eventId, int progress)
        {
            // The initial state and total are read before recording, because
            // RecordProgressAndUpdateState overwrites the stored state and the history record
            // needs both values.
            ProgressionState initialProgressionState = QuestProgressProvider.GetPlayerQuestProgressionState(questId);
            int initialProgress = QuestProgressUtils.GetTotalQuestProgress(questId);

            ProgressionState updatedProgressionState = RecordProgressAndUpdateState(questId, eventId, progress);
            int updatedProgress = QuestProgressUtils.GetTotalQuestProgress(questId);
            string heroId = QuestProgressUtils.GetTargetHero(questId);
            int totalGoal = QuestDefinitionUtils.GetTotalQuestGoal(questId);
            QuestReward reward = QuestProvider.GetQuestReward(questId);
            QuestProgressRecordHistory.AddRecord(questId, heroId, initialProgressionState, initialProgress, updatedProgressionState, updatedProgress, totalGoal, reward);

            // Completion fires only on the transition: a quest going from InProgress to UnTurnedIn
            // triggers it, while further events on a quest already UnTurnedIn do not repeat it.
            if ((initialProgressionState != ProgressionState.UnTurnedIn) && updatedProgressionState == ProgressionState.UnTurnedIn)
            {
                OnQuestCompleted(questId);
            }
        }

        private void OnQuestCompleted(string questId)
        {
            UpdateLastQuestCompletedDate();
            QuestAchievementUnlockChecker.CheckUnlockForCompletedQuest(questId);
        }

        private ProgressionState RecordProgressAndUpdateState(string questId, string eventId, int progress)
        {
            QuestProgressProvider.RecordPlayerProgress(questId, eventId, progress);
            ProgressionState updatedProgressionState = QuestProgressUtils.GetUpdatedProgressionState(questId);
            // Any computed state other than UnTurnedIn, NotStarted included, is stored as
            // InProgress once an event has been recorded.
            if (updatedProgressionState != ProgressionState.UnTurnedIn)
            {
                updatedProgressionState = ProgressionState.InProgress;
            }

            // The state is set before PersistPlayerProgress so the saved data includes it.
            QuestProgressProvider.SetQuestProgressionState(questId, updatedProgressionState);
            QuestProgressProvider.PersistPlayerProgress();
            return updatedProgressionState;
        }

        private void UpdateLastQuestCompletedDate()
        {
            // The user record is saved right after the UTC completion time is set.
            UserService.SetDate(NamedDates.LastQuestCompleted, DateTimeFactory.UtcNow());
            UserService.Save();
        }
    }
}
