/*
 * Runs the quest rollup screen in three phases. AddQuestPresentation instantiates a panel for each
 * quest, parks it at the holding point, and files NewQuest entries separately from the rest.
 * StartPresentation then fills free slots with the other quests in order, plays staggered enter
 * animations, waits, and runs each panel's progress animation. Completed quests add their reward
 * tiers to a running total, and when the collected count matches that total,
 * OnAllRewardsCollectedSignal fires after a delay; otherwise the collect button is armed.
 * StartNewQuestRollins, called by the owner, swaps NewQuest panels into empty or completed slots
 * and then enables the continue button.
 */
using BravoNor.Quests.HeroQuest;
using System;
using System.Collections.Generic;
using BravoNor.UI;
using BravoNor.Utilities;
using strange.extensions.signal.impl;
using UnityEngine;

namespace BravoNor.Quests
{
    /// <summary>
    /// Shows existing quests in view slots, drives progress and reward collection, then swaps NewQuest
    /// quests into freed or empty slots.
    /// </summary>
    public class QuestRollupPresentationController
    {
        /// <summary>
        /// Non-NewQuest entries in the order they were added. StartPresentation gives them slots in
        /// this order, and entries beyond the slot count stay parked.
        /// </summary>
        private readonly List<QuestRollupQuestPresentationState> QuestPresentations = new List<QuestRollupQuestPresentationState>();
        
        /// <summary>
        /// Held back until StartNewQuestRollins. GetPresentationInSlot also searches this list, so
        /// entries here occupy slots once they are swapped in.
        /// </summary>
        private readonly List<QuestRollupQuestPresentationState> NewQuestPresentations = new List<QuestRollupQuestPresentationState>();
        
        private readonly QuestRollupScreenView View;
        private readonly GameObject QuestPanelPrefab;
        private readonly QuestPanelConfig QuestPanelConfig;
        private readonly IQuestRewardTweenUtil RewardTweenUtil;
        
        public readonly Signal<QuestRollupQuestPresentation> OnQuestShown = new Signal<QuestRollupQuestPresentation>();
        public readonly Signal<QuestRollupQuestPresentation> OnProgressAnimationStarted = new Signal<QuestRollupQuestPresentation>();
        public readonly Signal OnAllRewardsCollectedSignal = new Signal();

        /// <summary>
        /// Completed quests' controllers whose reward collection has not begun yet. Entries are
        /// removed when a panel's own collect button or the collect-all button starts them.
        /// </summary>
        private readonly List<QuestPanelProgressAndRewardPresentationController> PresentationsThatNeedToStartCollectingRewards = new List<QuestPanelProgressAndRewardPresentationController>();

        /// <summary>
        /// Sum of reward tiers over the Completed quests that got a slot. It is compared for
        /// equality with CollectedRewards.
        /// </summary>
        private int TotalCollectableRewards;
        private int CollectedRewards;

        public QuestRollupPresentationController(QuestRollupScreenView screenView, GameObject questPanelPrefab, QuestPanelConfig questPanelConfig, IQuestRewardTweenUtil questRewardTweenUtil)
        {
            View = screenView;
            QuestPanelPrefab = questPanelPrefab;
            QuestPanelConfig = questPanelConfig;
            RewardTweenUtil = questRewardTweenUtil;
        }

        /// <summary>
        /// Releases the progress controllers in both lists. Panels without a controller, which are
        /// those neither progressed nor completed, are skipped.
        /// </summary>
        public void Cleanup()
        {
            foreach (QuestRollupQuestPresentationState _questState in QuestPresentations)
            {
                if (_questState.ProgressionController != null)
                {
                    _questState.ProgressionController.CleanUp();
                }
            }

            foreach (QuestRollupQuestPresentationState _newQuestState in NewQuestPresentations)
            {
                if (_newQuestState.ProgressionController != null)
                {
                    _newQuestState.ProgressionController.CleanUp();
                }
            }
        }

        public void AddQuestPresentation(QuestRollupQuestPresentation presentation)
        {
            // Each presentation gets its own panel instance, configured before its progress
            // controller is built from it.
            GameObject _questPanel = UnityEngine.Object.Instantiate(QuestPanelPrefab);
            QuestPanelView _questPanelView = _questPanel.GetComponent<QuestPanelView>();
            _questPanelView.SetConfig(QuestPanelConfig);
            QuestRollupQuestPresentationState _presentationState = new QuestRollupQuestPresentationState
            {
                Presentation = presentation,
                PanelView = _questPanelView,
                ViewPanelIndex = -1,
                ProgressionController = BuildProgressionPresentationController(presentation, _questPanelView)
            };
            

            // NewQuest presentations are held back for the roll-in after collection; all
            // others are shown first.
            if (presentation.Type == QuestRollupQuestPresentationType.NewQuest)
            {
                NewQuestPresentations.Add(_presentationState);
            }
            else
            {
                QuestPresentations.Add(_presentationState);
            }
            
            // Every new panel starts parked with slot -1, so it does not occupy a view slot until
            // StartPresentation or a roll-in places it.
            MovePresentationToHoldingPoint(_presentationState);
        }

        /// <summary>
        /// Only Progressed and Completed quests get a controller. Other types return null, which
        /// later code checks before animating or cleaning up.
        /// </summary>
        private QuestPanelProgressAndRewardPresentationController BuildProgressionPresentationController(QuestRollupQuestPresentation presentation, QuestPanelView panelView)
        {
            if (presentation.Type == QuestRollupQuestPresentationType.Progressed ||
                presentation.Type == QuestRollupQuestPresentationType.Completed)
            {
                NormalQuestPanelProgressAndRewardPresentationController _progressionPresentationController =
                    new NormalQuestPanelProgressAndRewardPresentationController(
                        presentation, panelView,
                        QuestPanelConfig, 
                        View.gameObject,
                        RewardTweenUtil,
                        panelView.ProgressTweenTime,
                        panelView.ProgressTweenType,
                        panelView.DelayBetweenMultipleRewards,
                        panelView.CollectFadeTime,
                        panelView.CollectTweenTime,
                        panelView.CollectTweenType
                    );
                // Nested AddOnce: the panel's collect button is listened to only after the
                // controller reports it shown, and only the first press after that starts
                // collection.
                _progressionPresentationController.OnCollectButtonShownSignal.AddOnce(() =>
                {
                    panelView.CollectButtonPressedSignal.AddOnce(() => { StartCollectingRewardsForPresentation(_progressionPresentationController); });
                });

                return _progressionPresentationController;
            }

            return null;
        }

        /// <summary>
        /// Iterates over a copy because StartCollectingRewardsForPresentation removes each
        /// controller from the pending list; looping over the original list while it changes would
        /// throw.
        /// </summary>
        void HandleCollectAllButtonPressed()
        {
            List<QuestPanelProgressAndRewardPresentationController> _progressionControllersToStart =
                new List<QuestPanelProgressAndRewardPresentationController>(PresentationsThatNeedToStartCollectingRewards);
            foreach(QuestPanelProgressAndRewardPresentationController _progressionPresentationController in _progressionControllersToStart)
            { 
                StartCollectingRewardsForPresentation(_progressionPresentationController);
            }
        }

        private void StartCollectingRewardsForPresentation(QuestPanelProgressAndRewardPresentationController presentationController)
        {
            presentationController.StartCollectingRewards();
            PresentationsThatNeedToStartCollectingRewards.Remove(presentationController);
            // Once the last pending controller has started, the shared collect button is disabled.
            if (PresentationsThatNeedToStartCollectingRewards.Count == 0)
            {
                View.SetCollectButtonEnabled(false);
            }
        }

        /// <summary>
        /// Clears the slots, counters and pending list, then places the non-NewQuest panels and
        /// starts the enter sequence.
        /// </summary>
        public void StartPresentation()
        {
            // Parking everything first means GetFirstUnusedViewSlot sees every slot as empty, and
            // NewQuest panels never take slots in this method.
            DetachAllAttachedPanels();

            TotalCollectableRewards = 0;
            CollectedRewards = 0;
            PresentationsThatNeedToStartCollectingRewards.Clear();

            List<QuestRollupPanelHolderView> WhichPanelHoldersWillBeViewed = new List<QuestRollupPanelHolderView>();

            for(int _whichPresentation = 0; _whichPresentation < QuestPresentations.Count; _whichPresentation++)
            {
                QuestRollupQuestPresentationState _presentationState = QuestPresentations[_whichPresentation];

                PopulatePanelWithPresentation(_presentationState.PanelView, _presentationState.Presentation);

                // Slots are taken in order. With three slots and four quests, the fourth gets -1
                // and is neither placed nor counted toward rewards.
                int _viewSlot = GetFirstUnusedViewSlot();
                if(_viewSlot >= 0)
                {
                    MovePresentationToViewSlot(_presentationState, _viewSlot);
                    WhichPanelHoldersWillBeViewed.Add(View.GetPanelHolder(_viewSlot));
                    if(QuestPresentations[_whichPresentation].Presentation.Type == QuestRollupQuestPresentationType.Completed)
                    {
                        // Each reward tier of a completed quest counts as one collectable reward.
                        // For example, two completed quests with 2 and 1 tiers give a total of 3.
                        TotalCollectableRewards += _presentationState.Presentation.PanelData.RewardTiers.Count;
                        PresentationsThatNeedToStartCollectingRewards.Add(_presentationState.ProgressionController);
                    }

                    OnQuestShown.Dispatch(_presentationState.Presentation);
                }
            }

            // The sequencer is added as a component on the screen object. It triggers
            // PanelEnterAnim on each viewed holder, spaced by TimeBetweenEnterAnims.
            QuestRollupEnterAnimationSequencer _enterAnimationSequence = View.gameObject.AddComponent<QuestRollupEnterAnimationSequencer>();
            _enterAnimationSequence.SetParameters(
                WhichPanelHoldersWillBeViewed,
                (QuestRollupPanelHolderView _panel) => _panel.PanelAnimator.SetTrigger(View.PanelEnterAnim),
                View.TimeBetweenEnterAnims
            );

            // After the last enter animation, a further TimeAfterEnterAnims delay passes before
            // the progress animations begin.
            _enterAnimationSequence.StartSequence(() => WaitThen(View.TimeAfterEnterAnims, StartPresentationAnimations));

			// Both buttons start disabled. In this class, the collect button is enabled only by
			// CheckForPostPresentationAnimationAutoContinue, and the continue button only after
			// the roll-ins.
			View.SetCollectButtonEnabled(false);
			View.SetContinueButtonEnabled(false);
        }

        private void WaitThen(float waitTimeInSeconds, Action andThen)
        {
            TweenFactory.GetInstance().DelayedCall(waitTimeInSeconds, andThen);
        }

        private void StartPresentationAnimations()
        {
            // Runs over every non-NewQuest entry, including any that did not get a slot.
            QuestRollupPresentationAnimationSequencer _animationSequencer = View.gameObject.AddComponent<QuestRollupPresentationAnimationSequencer>();
            _animationSequencer.SetParameters(
                QuestPresentations, 
                StartPresentationAnimationForPanel, 
                View.TimeBetweenPanelAnims
            );
            // The completion callback decides between finishing, arming the collect-all button, or
            // waiting for per-panel presses.
            _animationSequencer.StartSequence(CheckForPostPresentationAnimationAutoContinue);
        }

        private void StartPresentationAnimationForPanel(QuestRollupQuestPresentationState presentationState)
        {
            if (presentationState.ProgressionController != null)
            {
                // These are AddListener rather than AddOnce, so the rollup counts every reward the
                // controller reports.
                presentationState.ProgressionController.OnProgressAnimationStarted.AddListener(OnProgressAnimationStarted.Dispatch);
                presentationState.ProgressionController.OnRewardCollectedSignal.AddListener(CountCollectedRewardAndCheckForCompletion);
                // The completion callback is empty; progress is tracked through the signals wired
                // above.
                presentationState.ProgressionController.StartPresentation(() => { });
            }
        }
        
        /// <summary>
        /// Called once per collected reward. Because it checks equality, completion fires when the
        /// count reaches the total.
        /// </summary>
        private void CountCollectedRewardAndCheckForCompletion()
        {
            CollectedRewards++;
            if (HasCompletedRewardCollectionForEveryPresentation())
            {
                OnAllRewardsCollected();
            }
        }

        /// <summary>
        /// If nothing was collectable (a total of 0), completion happens at once. If some
        /// controllers still wait to start, the collect-all button is armed. If all have started
        /// but not finished, nothing happens here, and the last reward's count triggers completion.
        /// </summary>
        private void CheckForPostPresentationAnimationAutoContinue()
        {
            if (HasCompletedRewardCollectionForEveryPresentation())
            {
                OnAllRewardsCollected();
            }
            else if (!HasStartedRewardCollectionForEveryPresentation())
            {
                // With AddOnce, a single tap handles collect-all; the button is disabled again
                // when the last pending controller starts.
                View.OnCollectButtonTapped.AddOnce(HandleCollectAllButtonPressed);
                View.SetCollectButtonEnabled(true);
            }
        }

        private bool HasStartedRewardCollectionForEveryPresentation()
        {
            return PresentationsThatNeedToStartCollectingRewards.Count == 0;
        }

        private bool HasCompletedRewardCollectionForEveryPresentation()
        {
            return CollectedRewards == TotalCollectableRewards;
        }
        
        /// <summary>
        /// Waits TimeAfterAllCollected before notifying listeners.
        /// </summary>
        private void OnAllRewardsCollected()
        {
            WaitThen(View.TimeAfterAllCollected, () =>
            {
                OnAllRewardsCollectedSignal.Dispatch();
            });
        }

        public void StartNewQuestRollins()
        {
            DoStartNewQuestRollIns();
        }

        /// <summary>
        /// Collects, in slot order and each at most once, the slots that are empty or hold a
        /// Completed quest. The outer loop repeats the same scan for each NewQuest entry, and
        /// Contains blocks duplicates. With three slots holding Progressed, Completed and nothing,
        /// the result is [1, 2]; with no NewQuest entries it is empty.
        /// </summary>
        private void DoStartNewQuestRollIns()
        {
            List<int> _slotsWithQuests = new List<int>();
            for (int _whichNewQuest = 0; _whichNewQuest < NewQuestPresentations.Count; _whichNewQuest++)
            {
                for (int _whichReceiver = 0; _whichReceiver < View.GetSupportedPanelCount(); _whichReceiver++)
                {
                    QuestRollupQuestPresentationState _state = GetPresentationInSlot(_whichReceiver);
                    if(!_slotsWithQuests.Contains(_whichReceiver))
                    {
                        if(_state == null || _state.Presentation.Type == QuestRollupQuestPresentationType.Completed)
                        {
                            _slotsWithQuests.Add(_whichReceiver);
                        }
                    }
                }
            }

            StartNewQuestRollInsInSlots(_slotsWithQuests);
        }

        private void StartNewQuestRollInsInSlots(List<int> slotsToFillWithNewQuests)
        {
            List<NewQuestRollin> _newQuestRollInList = new List<NewQuestRollin>();


            // Pairs NewQuest entries with the collected slots by index and stops at the shorter
            // list. For example, slots [1, 2] and one new quest fill only slot 1.
            for (int _whichNewQuest = 0; _whichNewQuest < slotsToFillWithNewQuests.Count && _whichNewQuest < NewQuestPresentations.Count; _whichNewQuest++)
            {
                QuestRollupQuestPresentationState _state = NewQuestPresentations[_whichNewQuest];
                PopulatePanelWithPresentation(_state.PanelView, _state.Presentation);

                _newQuestRollInList.Add(new NewQuestRollin
                {
                    NewQuestPresentation = _state,
                    SlotIndex = slotsToFillWithNewQuests[_whichNewQuest]
                });
            }

            QuestRollupNewQuestEnterAnimationSequencer _sequencer = View.gameObject.AddComponent<QuestRollupNewQuestEnterAnimationSequencer>();
            _sequencer.SetParameters(
				_newQuestRollInList,
                StartNewQuestRollinSequence,
                View.TimeBetweenPanelAnims
            );
            _sequencer.StartSequence(OnNewQuestRollInAnimationsDone);
        }

        /// <summary>
        /// Only triggers the swap animation and subscribes. The actual panel exchange waits for the
        /// holder's OnSwapSignal.
        /// </summary>
        private void StartNewQuestRollinSequence(NewQuestRollin rollin)
        {
            QuestRollupPanelHolderView _holderView = View.GetPanelHolder(rollin.SlotIndex);
            _holderView.PanelAnimator.SetTrigger(View.PanelSwapAnim);
            _holderView.OnSwapSignal.AddListener(() => DoPanelSwap(rollin));
        }

        /// <summary>
        /// The displaced panel is parked and marked -1 before the new one takes the slot, so
        /// GetPresentationInSlot then finds only the new quest.
        /// </summary>
        private void DoPanelSwap(NewQuestRollin rollin)
        {
            QuestRollupQuestPresentationState _presentationCurrentlyInSlot = GetPresentationInSlot(rollin.SlotIndex);
            if (_presentationCurrentlyInSlot != null)
            {
                MovePresentationToHoldingPoint(_presentationCurrentlyInSlot);
            }

            MovePresentationToViewSlot(rollin.NewQuestPresentation, rollin.SlotIndex);
            OnQuestShown.Dispatch(rollin.NewQuestPresentation.Presentation);
        }

        /// <summary>
        /// Pairs a NewQuest state with the slot it will take, as one item for the roll-in
        /// sequencer.
        /// </summary>
        public class NewQuestRollin
        {
            public int SlotIndex;
            public QuestRollupQuestPresentationState NewQuestPresentation;
        }

        /// <summary>
        /// Searches the regular entries before the NewQuest entries and returns the first match.
        /// Null means the slot is free.
        /// </summary>
        private QuestRollupQuestPresentationState GetPresentationInSlot(int slotIndex)
        {
            for (int _whichPresentation = 0; _whichPresentation < QuestPresentations.Count; _whichPresentation++)
            {
                if (QuestPresentations[_whichPresentation].ViewPanelIndex == slotIndex)
                {
                    return QuestPresentations[_whichPresentation];
                }
            }

            for (int _whichPresentation = 0; _whichPresentation < NewQuestPresentations.Count; _whichPresentation++)
            {
                if (NewQuestPresentations[_whichPresentation].ViewPanelIndex == slotIndex)
                {
                    return NewQuestPresentations[_whichPresentation];
                }
            }

            return null;
        }

        private void OnNewQuestRollInAnimationsDone()
        {
            ShowContinueButton();
        }

        /// <summary>
        /// Returns -1 when every slot is occupied.
        /// </summary>
        private int GetFirstUnusedViewSlot()
        {
            for (int _whichSlot = 0; _whichSlot < View.GetSupportedPanelCount(); _whichSlot++)
            {
                if (GetPresentationInSlot(_whichSlot) == null)
                {
                    return _whichSlot;
                }
            }

            return -1;
        }

        void DetachAllAttachedPanels()
        {
            for (int _whichPresentation = 0; _whichPresentation < QuestPresentations.Count; _whichPresentation++)
            {
                MovePresentationToHoldingPoint(QuestPresentations[_whichPresentation]);
            }

            for (int _whichPresentation = 0; _whichPresentation < NewQuestPresentations.Count; _whichPresentation++)
            {
                MovePresentationToHoldingPoint(NewQuestPresentations[_whichPresentation]);
            }
        }

        /// <summary>
        /// Passing false keeps the panel's local layout under the holding point. Setting -1 frees
        /// the slot the panel left.
        /// </summary>
        private void MovePresentationToHoldingPoint(QuestRollupQuestPresentationState presentation)
        {
            presentation.PanelView.transform.SetParent(View.InactivePanelHoldingPoint.transform, false);

            presentation.ViewPanelIndex = -1;
        }

        private void MovePresentationToViewSlot(QuestRollupQuestPresentationState presentation, int viewSlot)
        {
            presentation.PanelView.transform.SetParent(View.GetPanelHolder(viewSlot).AttachPoint.transform, false);

            presentation.ViewPanelIndex = viewSlot;
        }

        private void ShowContinueButton()
        {
            View.SetContinueButtonEnabled(true);
        }

        /// <summary>
        /// Every panel this controller shows, whether placed first or rolled in, is populated here
        /// and set to non-refreshable.
        /// </summary>
        private void PopulatePanelWithPresentation(QuestPanelView panel, QuestRollupQuestPresentation presentation)
        {
            panel.PopulateData(presentation.PanelData);
            panel.SetRefreshable(false);
        }
    }
}
