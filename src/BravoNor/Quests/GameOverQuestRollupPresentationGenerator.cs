/*
 * Builds quest rollup presentations for the game-over screen from two sources.
 * GeneratePresentationsFromGameOverProgressModel pairs each before-game snapshot with its
 * after-game snapshot and emits a presentation that spans old to new progress, skipping completed,
 * hero and unchanged quests. GeneratePresentationsFromUnseenQuestsThatAreNotInProgressModel adds
 * active non-hero quests that were absent from the snapshot and not yet displayed, showing their
 * current state. Both start from GeneratePresentationForCurrentQuestState, which reads live
 * progress, state and reward and localizes the quest text.
 */
using BravoNor.Quests.HeroQuest;
using System;
using System.Collections.Generic;
using BravoNor.Engine.Data;
using BravoNor.Utilities;
using strange.extensions.injector.api;

// ReSharper disable InconsistentNaming

namespace BravoNor.Quests
{
    public class GameOverQuestRollupPresentationGenerator
    {
        [Inject] public GameOverQuestProgressModel GameOverQuestProgressModel { private get; set; }
        [Inject] public QuestDataService QuestDataService { private get; set; }
        [Inject] public QuestProgressProvider QuestProgressProvider { private get; set; }
        [Inject] public QuestProvider QuestProvider { private get; set; }
        [Inject] public QuestProgressUtils QuestProgressUtils { private get; set; }
        [Inject] public QuestDefinitionUtils QuestDefinitionUtils { private get; set; }
        [Inject] public LocalizationMapper LocalizationMapper { private get; set; }
        [Inject] public ClientQuestHolder ClientQuestHolder { private get; set; }

        public void GeneratePresentationsFromGameOverProgressModel(List<QuestRollupQuestPresentation> presentations)
        {
            // Presentations come out in OldQuestProgress order and are appended to the caller's
            // list without clearing it.
            for (int oldQuestIndex = 0; oldQuestIndex < GameOverQuestProgressModel.OldQuestProgress.Count; oldQuestIndex++)
            {
                var oldQuestInfo = GameOverQuestProgressModel.OldQuestProgress[oldQuestIndex];
                AddToPresentationList(oldQuestInfo, presentations);
            }
        }

        private void AddToPresentationList(
            GameOverQuestProgressModel.QuestProgressInfo oldQuestInfo,
            ICollection<QuestRollupQuestPresentation> presentations)
        {
            // Quests already completed before the game have nothing left to show.
            if (oldQuestInfo.State == QuestProgression.ProgressionState.Completed)
            {
                return;
            }

            // A null or empty hero id marks a regular quest; hero quests are left out of this
            // rollup.
            var isHeroQuest = !string.IsNullOrEmpty(oldQuestInfo.HeroIdIfHeroQuest);
            if (isHeroQuest)
            {
                return;
            }

            // Matched by quest id; if the id appears more than once in NewQuestProgress, the first
            // match is used.
            int newQuestIndex = GameOverQuestProgressModel.NewQuestProgress.FindIndex(
                arg => arg.QuestId == oldQuestInfo.QuestId);

            var questDidNotChange = newQuestIndex == -1;
            if (questDidNotChange)
            {
                return;
            }

            GameOverQuestProgressModel.QuestProgressInfo newQuestInfo = GameOverQuestProgressModel.NewQuestProgress[newQuestIndex];
            AddPresentation(oldQuestInfo, newQuestInfo, presentations);
        }

        private void AddPresentation(
            GameOverQuestProgressModel.QuestProgressInfo oldQuestInfo,
            GameOverQuestProgressModel.QuestProgressInfo newQuestInfo,
            ICollection<QuestRollupQuestPresentation> presentations)
        {
            // Starts from the quest's live state, then overrides type, progress range and reward
            // from the snapshots, so the rollup reflects the game's change rather than the current
            // values alone.
            QuestRollupQuestPresentation presentation = GeneratePresentationForCurrentQuestState(oldQuestInfo.QuestId);

            // Type comes from the after-game state, so a quest that finished during the game
            // presents as Completed.
            presentation.Type = GetPresentationTypeFromState(newQuestInfo.State);
            presentation.InitialProgress = oldQuestInfo.Progress;
            presentation.FinalProgress = newQuestInfo.Progress;
            presentation.PanelData.Reward = newQuestInfo.QuestReward;

            // The panel starts at the old value; for example, old 3 and new 5 give InitialProgress
            // 3, FinalProgress 5 and a panel showing 3.
            presentation.PanelData.Progress = oldQuestInfo.Progress;

            presentations.Add(presentation);
        }

        public void GeneratePresentationsFromUnseenQuestsThatAreNotInProgressModel(List<QuestRollupQuestPresentation> presentations)
        {
            // Quests already in OldQuestProgress are left to the snapshot pass, so the two methods
            // do not present the same quest twice.
            var allActiveNonHeroQuests = ClientQuestHolder.GetActiveNonHeroQuests();

            foreach (string activeQuest in allActiveNonHeroQuests)
            {
                bool alreadyExists = GameOverQuestProgressModel.OldQuestProgress.FindIndex(
                                            arg => arg.QuestId == activeQuest) !=
                                        -1;

                if (alreadyExists)
                {
                    continue;
                }

                if (!QuestProgressProvider.HasBeenDisplayed(activeQuest))
                {
                    QuestRollupQuestPresentation presentation = GeneratePresentationForCurrentQuestState(activeQuest);
                    presentations.Add(presentation);
                }
            }
        }

        public QuestRollupQuestPresentation GeneratePresentationForCurrentQuestState(string questId)
        {
            // Initial and final progress are the same current total, so the presentation shows a
            // static state with no change.
            int progress = QuestProgressUtils.GetTotalQuestProgress(questId);

            QuestProgression.ProgressionState currentQuestState = QuestProgressUtils.GetUpdatedProgressionState(questId);

            var reward = QuestProvider.GetQuestReward(questId);
            QuestPanelView.DataArgs dataArgs = GenerateDataArgs(questId, currentQuestState, progress, reward);

            var presentation = new QuestRollupQuestPresentation
            {
                QuestId = questId,
                Type = GetPresentationTypeFromState(currentQuestState),
                PanelData = dataArgs,
                InitialProgress = progress,
                FinalProgress = progress
            };

            return presentation;
        }

        public QuestPanelView.DataArgs GenerateDataArgs(
            string questId,
            QuestProgression.ProgressionState currentQuestState,
            int progress,
            QuestReward reward)
        {
            // Title and description from the quest config are treated as localization keys and
            // translated here; IsNewQuest is true only for the New state.
            QuestConfig questConfig = QuestDataService.GetQuest(questId);

            var dataArgs = new QuestPanelView.DataArgs
            {
                Title = LocalizationMapper.TranslateString(questConfig.Title),
                Description = LocalizationMapper.TranslateString(questConfig.Description),
                RewardTiers = questConfig.RewardTiers,
                Faction = questConfig.RelevantFactions,
                Reward = reward,
                Progress = progress,
                Goal = QuestDefinitionUtils.GetTotalQuestGoal(questId),
                IsNewQuest = currentQuestState == QuestProgression.ProgressionState.New,
            };

            return dataArgs;
        }

        private QuestRollupQuestPresentationType GetPresentationTypeFromState(QuestProgression.ProgressionState state)
        {
            // Any state outside these five throws ArgumentOutOfRangeException, so adding a
            // progression state needs a case here.
            switch (state)
            {
                case QuestProgression.ProgressionState.New:
                    return QuestRollupQuestPresentationType.NewQuest;
                case QuestProgression.ProgressionState.InProgress:
                case QuestProgression.ProgressionState.PartiallyCompleted:
                    return QuestRollupQuestPresentationType.Progressed;
                case QuestProgression.ProgressionState.Completed:
                case QuestProgression.ProgressionState.Redeemed:
                    return QuestRollupQuestPresentationType.Completed;
                default:
                    throw new ArgumentOutOfRangeException("state", state, null);
            }
        }
    }
}
