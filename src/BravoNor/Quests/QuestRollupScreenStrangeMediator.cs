/*
 * Drives the end-of-game quest rollup by wiring the injected view to a
 * QuestRollupPresentationController that it builds in OnRegister. The controller is first loaded
 * with the presentations carried in the view's context, and non-hero quests that become available
 * while the screen is open are appended to it. Each quest shown updates and persists the player's
 * quest progression. Once all rewards are collected, at most one feature-unlock toast is pushed
 * before the new-quest roll-ins start. Continue queues and displays the quest popups, and their
 * completion callback returns control to the GameOverFlowCoordinator.
 */
using System;
using strange.extensions.mediation.impl;
using BravoNor.Common;
using static BravoNor.Engine.Data.QuestProgression;
using BravoNor.Game;
using BravoNor.GameOver;
using BravoNor.Quests.HeroQuest;

namespace BravoNor.Quests
{
    public class QuestRollupScreenStrangeMediator : Mediator
    {
        /// <summary>
        /// Built in OnRegister and null before it, so every handler below relies on OnRegister
        /// having already run.
        /// </summary>
        private QuestRollupPresentationController QuestRollupPresentationController;

        [Inject]
        public QuestRollupScreenStrangeView StrangeView
        {
            private get;
            set;
        }

        [Inject]
        public GameOverFlowCoordinator GameOverFlowCoordinator
        {
            private get;
            set;
        }

        [Inject]
        public NewQuestAvailableSignal NewQuestAvailableSignal
        {
            private get;
            set;
        }

        [Inject]
        public GameOverQuestRollupPresentationGenerator GameOverQuestRollupPresentationGenerator
        {
            private get;
            set;
        }

        [Inject]
        public QuestProgressProvider QuestProgressProvider
        {
            private get;
            set;
        }

        [Inject]
        public GenericSoundSignal GenericSoundSignal
        {
            private get;
            set;
        }

        [Inject]
        public GameOverQuestProgressModel GameOverQuestProgressModel
        {
            private get;
            set;
        }

        [Inject]
        public QuestDefinitionUtils QuestDefinitionUtils
        {
            private get;
            set;
        }

        [Inject]
        public QuestProgressUtils QuestProgressUtils
        {
            private get;
            set;
        }

        [Inject]
        public ShowFeatureUnlockToastScreenSignal ShowFeatureUnlockToastScreenSignal
        {
            private get;
            set;
        }

        [Inject]
        public FeatureUnlockToastScreenDismissedSignal FeatureUnlockToastScreenDismissedSignal
        {
            private get;
            set;
        }

        [Inject]
        public ScreenLoader ScreenLoader
        {
            private get;
            set;
        }

        [Inject]
        public IQuestRewardTweenUtil QuestRewardTweenUtil
        {
            private get;
            set;
        }

        [Inject]
        public QuestPopupDisplayer QuestPopupDisplayer
        {
            private get;
            set;
        }

        [Inject]
        public QuestProgressRecordHistory QuestProgressRecordHistory
        {
            private get;
            set;
        }

        [Inject]
        public QueueQuestPopupsFromCondensedQuestRecordHistorySignal QueueQuestPopupsFromCondensedQuestRecordHistorySignal
        {
            private get;
            set;
        }

        public override void OnRegister()
        {
            StrangeView.View.OnContinueButtonTapped.AddListener(new Action(HandleContinueButtonTapped));

            NewQuestAvailableSignal.AddListener(new Action<string>(HandleNewQuestAvailable));
            // The controller gets the view along with the panel prefab and config the view holds,
            // plus the injected tween helper for reward animations.
            QuestRollupPresentationController = new QuestRollupPresentationController(StrangeView.View, StrangeView.QuestPanelPrefab, StrangeView.QuestPanelConfig, QuestRewardTweenUtil);
            QuestRollupPresentationController.OnQuestShown.AddListener(new Action<QuestRollupQuestPresentation>(HandleQuestShown));
            QuestRollupPresentationController.OnProgressAnimationStarted.AddListener(new Action<QuestRollupQuestPresentation>(HandleProgressAnimStarted));
            QuestRollupPresentationController.OnAllRewardsCollectedSignal.AddListener(new Action(HandleAllRewardsCollected));

            QuestRollupScreenContext context = StrangeView.GetContext();
            // Presentations from the context are queued in list order before playback starts, so
            // they play ahead of any quest added later by HandleNewQuestAvailable.
            for(int i = 0; i < context.Presentations.Count; i++)
            {
                QuestRollupPresentationController.AddQuestPresentation(context.Presentations[i]);
            }

            QuestRollupPresentationController.StartPresentation();
        }

        /// <summary>
        /// Hero quests return early and never enter the queue. Other quests get a presentation
        /// built from their current state, which is forced to the NewQuest type and appended behind
        /// whatever the controller already holds.
        /// </summary>
        private void HandleNewQuestAvailable(string newQuestId)
        {
            // Don't display hero quests here
            if(QuestProgressUtils.IsHeroQuest(newQuestId))
            {
                return;
            }

            QuestRollupQuestPresentation presentation = GameOverQuestRollupPresentationGenerator.GeneratePresentationForCurrentQuestState(newQuestId);
            presentation.Type = QuestRollupQuestPresentationType.NewQuest;
            QuestRollupPresentationController.AddQuestPresentation(presentation);
        }

        /// <summary>
        /// A Completed presentation marks its rewards as displayed. Any other type moves the quest
        /// to InProgress. Either way progress is persisted straight away, once per quest shown.
        /// </summary>
        private void HandleQuestShown(QuestRollupQuestPresentation questPresentation)
        {
            if(questPresentation.Type == QuestRollupQuestPresentationType.Completed)
            {
                QuestProgressProvider.MarkRewardsDisplayed(questPresentation.QuestId);
            }
            else
            {
                QuestProgressProvider.SetQuestProgressionState(questPresentation.QuestId, ProgressionState.InProgress);
            }

            QuestProgressProvider.PersistPlayerProgress();
        }

        private void HandleProgressAnimStarted(QuestRollupQuestPresentation presentation)
        {
            GenericSoundSignal.Dispatch(GenericSoundData.GetInstance(StrangeView.View.ProgressSound));
        }

        private void HandleAllRewardsCollected()
        {
            CheckForFuqUnlock();
        }

        /// <summary>
        /// Only the new-quest listener is detached here. Cleanup on the controller is what releases
        /// the controller's own state.
        /// </summary>
        public override void OnRemove()
        {
            NewQuestAvailableSignal.RemoveListener(new Action<string>(HandleNewQuestAvailable));
            QuestRollupPresentationController.Cleanup();
        }

        /// <summary>
        /// Popups are queued from the condensed record history with hero quests included, then
        /// displayed with CleanUp as their completion callback. The history is cleared only after
        /// it has been read to queue them.
        /// </summary>
        private void HandleContinueButtonTapped()
        {
            QueueQuestPopupsFromCondensedQuestRecordHistorySignal.Dispatch(new QueuePopupsFromRecordHistoryParams{QueueHeroQuests = true});
            QuestPopupDisplayer.DisplayAllQueuedPopups(CleanUp);
            QuestProgressRecordHistory.Clear();
        }

        /// <summary>
        /// Runs as the completion callback of DisplayAllQueuedPopups and hands the flow back to the
        /// game-over coordinator.
        /// </summary>
        private void CleanUp()
        {
            GameOverFlowCoordinator.HandleQuestRollupDone();
        }

        /// <summary>
        /// Scans the quests that gained progress this game for the first one that is Complete and
        /// is a feature-unlock quest. For example, with progress on A (InProgress) and B (Complete,
        /// unlock), B's toast is shown and the method returns, so at most one toast is pushed per
        /// call. The roll-ins then wait for the toast to be dismissed. If no quest matches, the
        /// roll-ins start at once.
        /// </summary>
        private void CheckForFuqUnlock()
        {
            foreach(GameOverQuestProgressModel.QuestProgressInfo newQuestProgress in GameOverQuestProgressModel.NewQuestProgress)
            {
                string questId = newQuestProgress.QuestId;
                if(newQuestProgress.State != ProgressionState.Complete || !QuestDefinitionUtils.IsFeatureUnlockQuest(questId))
                {
                    continue;
                }

                // AddOnce removes the listener after the first dismissal, so the roll-ins are
                // started only once for this toast.
                FeatureUnlockToastScreenDismissedSignal.AddOnce(new Action(HandleFeatureUnlockToastDismissed));
                // The toast is pushed rather than replacing the current screen, so the rollup
                // stays underneath and is uncovered by the PopScreen in
                // HandleFeatureUnlockToastDismissed.
                ShowFeatureUnlockToastScreenSignal.Dispatch(new ToastArguments{ Id = questId, PrefabName = "FeatureUnlockToastScreen", PushScreenInsteadOfReplace = true });
                return;
            }

            QuestRollupPresentationController.StartNewQuestRollins();
        }

        private void HandleFeatureUnlockToastDismissed()
        {
            // Pops the toast screen before resuming, so the roll-ins play on the visible rollup
            // screen.
            ScreenLoader.PopScreen();
            QuestRollupPresentationController.StartNewQuestRollins();
        }
    }
}
