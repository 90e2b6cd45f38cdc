/*
 * Runs the quest screen by building one QuestPanelView per panel slot and filling the slots with
 * the active non-hero quests. It tracks the quest shown in each slot in VisibleQuestIds, which
 * runs in parallel with View.ActivePanels. A quest the player has not yet received is slid into
 * its slot with a swipe animation and marked InProgress, and later arrivals fill the first empty
 * slot. Every frame, Update turns the first panel after the quests, plus one while a refresh is
 * running, into a refreshing or countdown panel. The mediator also handles the quest and
 * hero-quest tabs, per-panel refresh, the featured SKU overlay, and a go-online prompt that
 * appears once any shown quest is complete.
 */
using System;
using BravoNor.Common;
using BravoNor.DeckEditor;
using BravoNor.Engine;
using static BravoNor.Engine.Data.QuestProgression;
using BravoNor.Game;
using BravoNor.GameOver;
using BravoNor.Identity;
using BravoNor.Utilities;
using strange.extensions.mediation.impl;
using System.Collections.Generic;
using StateMachineBehaviourListener = BravoNor.Common.StateMachineBehaviourListener;

namespace BravoNor.Quests
{
    public class QuestScreenViewMediator : Mediator
    {
        [Inject]
        public QuestScreenView View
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
        public QuestRefreshTimeKeeper QuestRefreshTimeKeeper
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
        public LocalizationMapper LocalizationMapper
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
        public QuestDefinitionUtils QuestDefinitionUtils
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
        public ClientQuestHolder ClientQuestHolder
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
        public QuestAvailabilityUpdatedSignal QuestAvailabilityUpdatedSignal
        {
            private get;
            set;
        }

        [Inject]
        public PrefabListLoadableScreen Screen
        {
            private get;
            set;
        }

        [Inject]
        public NotifyGameOverFlowCoordinatorExtraScreenClosedSignal NotifyGameOverFlowCoordinatorExtraScreenClosedSignal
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
        public GenericSoundSignal GenericSoundSignal
        {
            private get;
            set;
        }

        [Inject]
        public ChannelLogger ChannelLogger
        {
            private get;
            set;
        }

        [Inject]
        public QuestPanelFactory QuestPanelFactory
        {
            private get;
            set;
        }

        [Inject]
        public CancelLockedItemSignal CancelLockedToastSignal
        {
            private get;
            set;
        }

        [Inject]
        public ResourceLoader ResourceLoader
        {
            private get;
            set;
        }

        [Inject]
        public ClearQuestRecordHistorySignal ClearQuestRecordHistorySignal
        {
            private get;
            set;
        }

        [Inject]
        public ThrottleLookup ThrottleLookup
        {
            private get;
            set;
        }

        [Inject]
        public TurnInPendingQuestsSignal TurnInPendingQuestsSignal
        {
            private get;
            set;
        }

        [Inject]
        public GetActiveQuestsCompletedSignal GetActiveQuestsCompletedSignal
        {
            private get;
            set;
        }

        /// <summary>
        /// The Id of this trigger is what SetTrigger fires to play a panel's swipe-in.
        /// </summary>
        private readonly global::AnimationParameter SwipeParameter = new global::AnimationParameter {Name = "Swipe_Trigger"};

        /// <summary>
        /// Null until the first countdown frame, so the first frame never plays a tick sound.
        /// </summary>
        private TimeSpan? PreviousTimeUntilQuestUpdate;
        /// <summary>
        /// Holds one entry per active panel index, where an empty string marks an empty slot. It is
        /// sized by InitializeActiveQuestList and must be sized before PopulatePanels and the
        /// handlers index into it.
        /// </summary>
        private readonly List<string> VisibleQuestIds = new List<string>();

        /// <summary>
        /// Order matters here. CreateViews fills ActivePanels, InitializeActiveQuestList then sizes
        /// VisibleQuestIds from that count, and PopulatePanels writes into both by index.
        /// </summary>
        public override void OnRegister()
        {
            base.OnRegister();

            SetupTabsButtons();

            View.BackButtonPressedSignal.AddListener(OnBackButtonPressed);
            View.SkuButtonPressedSignal.AddListener(OnSkuButtonPressed);
            View.GoOnlinePromptPressedSignal.AddListener(OnGoOnlinePressed);
            NewQuestAvailableSignal.AddListener(ShowQuestAsNew);
            GetActiveQuestsCompletedSignal.AddListener(OnGetActiveQuestsCompleted);
            View.CreateViews(QuestPanelFactory, ResourceLoader);
            EnableQuestPanel();

            InitializeActiveQuestList();
            PopulatePanels();

            // CreateViews adds one panel per PanelViews entry, so both bounds normally match. The
            // panel signals report the panel's index back to UpdateIncomingPanel and RefreshPanel.
            for (int i = 0; i < View.ActivePanels.Count && i < View.PanelViews.Count; ++i)
            {
                QuestPanelView questPanel = View.ActivePanels[i];
                questPanel.OnPanelUpdatedSignal.AddListener(UpdateIncomingPanel);
                questPanel.RefreshButtonPressedSignal.AddListener(RefreshPanel);
            }
        }

        /// <summary>
        /// Both tabs are shown, and tapping one toggles between the quest and hero-quest
        /// containers.
        /// </summary>
        private void SetupTabsButtons()
        {
            View.HeroQuestButton.gameObject.SetActive(true);
            View.QuestButton.gameObject.SetActive(true);

            View.HeroQuestButton.TapSignal.AddListener(EnableHeroQuestPanel);
            View.QuestButton.TapSignal.AddListener(EnableQuestPanel);
        }

        private void InitializeActiveQuestList()
        {
            for (int i = 0; i < View.ActivePanels.Count; ++i)
            {
                VisibleQuestIds.Add(string.Empty);
            }
        }

        /// <summary>
        /// Mirrors OnRegister's subscriptions and also clears the quest record history when the
        /// screen goes away.
        /// </summary>
        public override void OnRemove()
        {
            base.OnRemove();
            ClearQuestRecordHistorySignal.Dispatch();
            View.BackButtonPressedSignal.RemoveListener(OnBackButtonPressed);
            View.SkuButtonPressedSignal.RemoveListener(OnSkuButtonPressed);
            View.GoOnlinePromptPressedSignal.RemoveListener(OnGoOnlinePressed);
            View.HeroQuestButton.TapSignal.RemoveListener(EnableHeroQuestPanel);
            View.QuestButton.TapSignal.RemoveListener(EnableQuestPanel);
            NewQuestAvailableSignal.RemoveListener(ShowQuestAsNew);
            GetActiveQuestsCompletedSignal.RemoveListener(OnGetActiveQuestsCompleted);

            for (int i = 0; i < View.ActivePanels.Count && i < View.PanelViews.Count; ++i)
            {
                QuestPanelView questPanel = View.ActivePanels[i];
                questPanel.OnPanelUpdatedSignal.RemoveListener(UpdateIncomingPanel);
                questPanel.RefreshButtonPressedSignal.RemoveListener(RefreshPanel);
            }
        }

        /// <summary>
        /// The timer index is the number of active non-hero quests, plus one while refreshing. For
        /// example, with 2 quests and a refresh running, panel 3 becomes the timer panel. If that
        /// index reaches the panel count, every slot is taken and nothing is drawn. Panels after
        /// the timer have their animators switched off each frame.
        /// </summary>
        public void Update()
        {
            int panelIndex = DeterminePanelIndexForTimer();
            if(panelIndex >= View.ActivePanels.Count)
            {
                return;
            }

            QuestPanelView timePanel = View.ActivePanels[panelIndex];
            ConfigurePanelAsTimerPanel(timePanel);

            // Manually disable the other panels' animators
            for(int i = panelIndex + 1; i < View.ActivePanels.Count; i++)
            {
                View.ActivePanels[i].Animator.enabled = false;
            }
        }

        private int DeterminePanelIndexForTimer()
        {
            int numberOfAvailableQuests = ClientQuestHolder.GetActiveNonHeroQuests().Count;
            if(QuestProvider.IsRefreshing)
            {
                // Show a timer and a refreshing panel
                numberOfAvailableQuests++;
            }
            return numberOfAvailableQuests;
        }

        /// <summary>
        /// The timer panel is never refreshable. It shows refreshing text while a request is
        /// running. If the GetActiveQuests throttle is off, it only stops the panel's animator and
        /// leaves the content as it is. Otherwise it draws the countdown.
        /// </summary>
        private void ConfigurePanelAsTimerPanel(QuestPanelView timePanel)
        {
            timePanel.SetRefreshable(false);

            if(QuestProvider.IsRequesting)
            {
                string refreshingStr = LocalizationMapper.TranslateString("QUEST_REFRESHING");
                timePanel.PopulateAsRefreshing(refreshingStr);
            }
            else if(!ThrottleLookup.IsThrottleEnabled(GatsFeatureToggleKeys.GetActiveQuests))
            {
                timePanel.Animator.enabled = false;
                return;
            }
            else // Display timer
            {
                TimeSpan timeUntilQuestUpdate = QuestRefreshTimeKeeper.NextQuestTime();

                // Timer tick
                if(HasSecondsChanged(timeUntilQuestUpdate))
                {
                    GenericSoundSignal.Dispatch(GenericSoundData.GetInstance("Play_UI_Quest_Timer_Tick"));
                }
                // This is stored after the comparison so the tick fires once for each change in
                // the seconds component.
                PreviousTimeUntilQuestUpdate = timeUntilQuestUpdate;

                string errorStr = LocalizationMapper.TranslateString(QuestProvider.RecentError ? "QUEST_SERVER_ERROR" : "NEXT_QUEST_HEADER");
                // Hours are unpadded and keep their sign, while minutes and seconds are absolute
                // and zero-padded. For example, 1h 5m 7s gives "1:05:07", and -1h -2m -3s gives
                // "-1:02:03". Days are not shown.
                string timerStr = String.Format("{0}:{1}:{2}", timeUntilQuestUpdate.Hours, Math.Abs(timeUntilQuestUpdate.Minutes).ToString("D2"), Math.Abs(timeUntilQuestUpdate.Seconds).ToString("D2"));
                timePanel.PopulateAsTimerPanel(errorStr, timerStr);

                timePanel.Animator.enabled = false;
            }
        }

        /// <summary>
        /// Only the seconds component is compared, so this returns false on the first call and
        /// whenever the value is unchanged.
        /// </summary>
        private bool HasSecondsChanged(TimeSpan newTimeUntilQuestUpdate)
        {
            return PreviousTimeUntilQuestUpdate.HasValue && newTimeUntilQuestUpdate.Seconds != PreviousTimeUntilQuestUpdate.Value.Seconds;
        }

        /// <summary>
        /// The slot is emptied before the request so FindFirstEmptyPanelIndex can offer it to the
        /// next ShowQuestAsNew. Refresh is turned off on every panel. It is turned back on per
        /// panel only when SetPanelForQuest runs again.
        /// </summary>
        private void RefreshPanel(int index)
        {
            string questId = VisibleQuestIds[index];
            VisibleQuestIds[index] = string.Empty;

            string refreshingStr = LocalizationMapper.TranslateString("QUEST_REFRESHING");
            View.ActivePanels[index].PopulateAsRefreshing(refreshingStr);
            View.ActivePanels[index].Animator.enabled = false;

            // Don't allow any refreshes until this finishes
            for(int i = 0; i < View.ActivePanels.Count; i++)
            {
                View.ActivePanels[i].SetRefreshable(false);
            }

            QuestProvider.RefreshQuest(questId);
        }

        /// <summary>
        /// When no slot is empty, the new quest is not placed here.
        /// </summary>
        private void ShowQuestAsNew(string questId)
        {
            int nextEmptyPanelIndex = FindFirstEmptyPanelIndex();
            if(nextEmptyPanelIndex >= 0)
            {
                SetPanelToEnter(nextEmptyPanelIndex, questId);
            }
        }

        private int FindFirstEmptyPanelIndex()
        {
            for(int i = 0; i < VisibleQuestIds.Count; i++)
            {
                if(string.IsNullOrEmpty(VisibleQuestIds[i]))
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Out-of-range indexes are ignored. The swipe runs on the QuestPanelView found under
        /// PanelViews[index]. Persisting InProgress means later calls to PopulatePanels no longer
        /// treat the quest as NotReceived and will not swipe it in again.
        /// </summary>
        private void SetPanelToEnter(int index, string questId)
        {
            if(index < 0 || index >= View.ActivePanels.Count)
            {
                return;
            }
            VisibleQuestIds[index] = questId;
            TriggerSwipeAnimation(View.PanelViews[index].GetComponentInChildren<QuestPanelView>());
            QuestProgressProvider.SetQuestProgressionState(questId, ProgressionState.InProgress);
            QuestProgressProvider.PersistPlayerProgress();
            QuestAvailabilityUpdatedSignal.Dispatch();
        }

        private void TriggerSwipeAnimation(QuestPanelView panelView)
        {
            if(panelView == null)
            {
                return;
            }
            // The animator is enabled first because Update, RefreshPanel and the timer code switch
            // panel animators off.
            panelView.Animator.enabled = true;
            panelView.Animator.SetTrigger(SwipeParameter.Id);
            panelView.StateMachineBehaviourListener.RegisterEnterAction(AnimatorTags.Complete.Id, OnSwipeFinished);
        }

        /// <summary>
        /// Listener for a panel's OnPanelUpdatedSignal, keyed by that panel's index. If the slot is
        /// empty, SetPanelData logs an error and shows the panel as empty.
        /// </summary>
        public void UpdateIncomingPanel(int index)
        {
            string questId = VisibleQuestIds[index];
            SetPanelData(questId, View.ActivePanels[index], QuestProvider.CanRefresh(questId));
        }

        private void OnSwipeFinished(object sender, StateMachineBehaviourListener.AnimatorEventArgs e)
        {
        }

        /// <summary>
        /// Reuses the injected screen object, clearing its prefab list so only the featured SKU
        /// prefab is loaded as an overlay.
        /// </summary>
        private void OnSkuButtonPressed()
        {
            Screen.PrefabPaths.Clear();
            Screen.PrefabPaths.Add("Prefabs/UI/QuestFeaturedSkuScreen");
            Screen.Name = "QuestFeaturedSkuScreen";
            ScreenLoader.OverlayScreenAsync(Screen);
        }

        /// <summary>
        /// Pops this screen first, then tells the game-over flow that an extra screen has closed.
        /// </summary>
        private void OnBackButtonPressed()
        {
            ScreenLoader.PopScreen();
            NotifyGameOverFlowCoordinatorExtraScreenClosedSignal.Dispatch();
        }

        private void OnGoOnlinePressed()
        {
            TurnInPendingQuestsSignal.Dispatch();
        }

        private void OnGetActiveQuestsCompleted()
        {
            View.SetOnlinePromptActive(false);
        }

        /// <summary>
        /// The prompt is hidden first and is shown again only if SetPanelData finds a complete
        /// quest. Slot i takes the i-th active non-hero quest. For example, with 3 panels and
        /// quests [A, B], slot 0 shows A, slot 1 shows B (or swipes it in if it is NotReceived),
        /// and slot 2 is emptied.
        /// </summary>
        private void PopulatePanels()
        {
            View.SetOnlinePromptActive(false);
            for(int i = 0; i < View.ActivePanels.Count; i++)
            {
                List<string> activeNonHeroQuests = ClientQuestHolder.GetActiveNonHeroQuests();
                if(i < activeNonHeroQuests.Count)
                {
                    string questId = activeNonHeroQuests[i];
                    VisibleQuestIds[i] = questId;
                    bool isNewQuest = QuestProgressProvider.GetPlayerQuestProgressionState(questId) == ProgressionState.NotReceived;
                    if(isNewQuest)
                    {
                        // The slot is cleared before the swipe-in, so old content is not left
                        // showing while the animation runs.
                        SetEmptyPanel(View.ActivePanels[i]);
                        SetPanelToEnter(i, questId);
                    }
                    else
                    {
                        SetPanelData(questId, View.ActivePanels[i], QuestProvider.CanRefresh(questId));
                    }
                }
                else
                {
                    VisibleQuestIds[i] = string.Empty;
                    SetEmptyPanel(View.ActivePanels[i]);
                }
            }
        }

        private void SetPanelData(string questId, QuestPanelView panel, bool refreshable)
        {
            if(string.IsNullOrEmpty(questId))
            {
                ChannelLogger.LogError("QUESTS", "Passing in empty questId through the system!");
                SetEmptyPanel(panel);
                return;
            }

            // A complete quest brings up the go-online prompt and is never offered for refresh,
            // whatever CanRefresh returned.
            bool isQuestComplete = QuestProgressUtils.GetUpdatedProgressionState(questId) == ProgressionState.Complete;
            if(isQuestComplete)
            {
                View.SetOnlinePromptActive(true);
                SetPanelForQuest(questId, panel, false);
            }
            else
            {
                SetPanelForQuest(questId, panel, refreshable);
            }
        }

        private void SetEmptyPanel(QuestPanelView panel)
        {
            panel.SetRefreshable(false);
            panel.PopulateAsEmpty();
        }

        /// <summary>
        /// Title and description come from the quest config through localization. Reward, progress
        /// and goal come from the provider and the utility classes.
        /// </summary>
        private void SetPanelForQuest(string questId, QuestPanelView panel, bool refreshable)
        {
            QuestConfig quest = QuestDataService.GetQuest(questId);
            string description = LocalizationMapper.TranslateString(quest.Description);
            string title = LocalizationMapper.TranslateString(quest.Title);
            panel.SetRefreshable(refreshable);
            panel.PopulateData(new QuestPanelView.DataArgs()
                {
                    Title = title,
                    Description = description,
                    RewardTiers = quest.RewardTiers,
                    Faction = quest.RelevantFactions,
                    Reward = QuestProvider.GetQuestReward(questId),
                    Progress = QuestProgressUtils.GetTotalQuestProgress(questId),
                    Goal = QuestDefinitionUtils.GetTotalQuestGoal(questId),
                }
            );
        }

        /// <summary>
        /// Both tab handlers dispatch the cancel-toast signal, and each shows only one of the two
        /// quest containers.
        /// </summary>
        private void EnableQuestPanel()
        {
            View.EnableQuestPanel(true);
            CancelLockedToastSignal.Dispatch();
        }

        private void EnableHeroQuestPanel()
        {
            CancelLockedToastSignal.Dispatch();
            View.EnableQuestPanel(false);
        }
    }
}
