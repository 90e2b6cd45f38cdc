/*
 * Runs a queue of reward presentations one at a time through a small state machine. The Start
 * event, accepted from any state, enters GemAndEventPointRewards and either shows the rewards
 * screen or skips it. The first RewardsCollected event enters PackRewards and either requests FTUE
 * pack display or skips it. A second RewardsCollected returns the machine to Unstarted and takes
 * the next queued presentation. Once the queue is empty, OnComplete is called. Screens report back
 * through the public Handle methods; each of them fires RewardsCollected, so one call advances
 * exactly one step from whatever the current state is.
 */
using System;
using System.Collections.Generic;
using BravoNor.DeckRecipes;
using BravoNor.PackOpening;
using BravoNor.Utilities;

namespace BravoNor.GameOver
{
    public class RewardsCoordinator
    {
        [Inject] public PackDataConverter PackConverter { private get; set; }
        [Inject] public DeckRecipeProgressForFtueGenerator DeckRecipeProgressForFtueGenerator { private get; set; }
        [Inject] public ShowGameOverRewardsScreenSignal ShowGameOverRewardsScreenSignal { private get; set; }
        [Inject] public ShowRewardedPacksSignal ShowRewardedPacksSignal { private get; set; }
        [Inject] public ShowPackOpeningScreenSignal ShowPackOpeningSignal { private get; set; }

        private System.Action OnComplete;
        private List<RewardPresentation> PendingRewardPresentations;
        private RewardPresentation RewardPresentation;
        private GenericStateMachine<RewardsFlowState, RewardsFlowEvent> FlowStateMachine;

        /// <summary>
        /// Runs after injection, so the state machine exists before either Start overload can be
        /// called.
        /// </summary>
        [PostConstruct]
        public void Init()
        {
            var sm = new GenericStateMachine<RewardsFlowState, RewardsFlowEvent>();
            // A global handler, so Start enters the first reward step from any state.
            sm.AddGlobalEventHandler(
                RewardsFlowEvent.Start,
                RewardsFlowState.GemAndEventPointRewards,
                CheckGameOverRewardsScreenRewards);

            sm.AddEventHandler(
                RewardsFlowState.GemAndEventPointRewards,
                RewardsFlowEvent.RewardsCollected,
                RewardsFlowState.PackRewards,
                CheckAndShowPacks);

            // Returning to Unstarted before pulling the next presentation lets the following Start
            // event begin a fresh pass.
            sm.AddEventHandler(
                RewardsFlowState.PackRewards,
                RewardsFlowEvent.RewardsCollected,
                RewardsFlowState.Unstarted,
                StartNextPresentationOrFinish);

            FlowStateMachine = sm;
        }

        #region client api

        public virtual void Start(RewardPresentation rewards, System.Action onComplete)
        {
            // A second Start while a presentation is still moving through the steps throws here
            // instead of replacing the queue.
            if (FlowStateMachine.CurrentState != RewardsFlowState.Unstarted)
            {
                throw new Exception("RewardsCoordinator attempting to Start but already running!");
            }

            PendingRewardPresentations = new List<RewardPresentation>() { rewards };
            OnComplete = onComplete;
            StartNextPresentationOrFinish();
        }

        public virtual void Start(List<RewardPresentation> presentations, System.Action onComplete)
        {
            // The caller's list is copied, so removing entries from the queue leaves the caller's
            // list intact.
            PendingRewardPresentations = new List<RewardPresentation>(presentations);
            OnComplete = onComplete;
            StartNextPresentationOrFinish();
        }

        #endregion

        #region State handling

        /// <summary>
        /// Trace for two presentations: the first is removed and started. After its pack step, the
        /// transition back to Unstarted calls this again, which takes the second. The next return
        /// finds the queue empty and calls Finish. An empty queue at Start calls Finish at once,
        /// without any state change.
        /// </summary>
        private void StartNextPresentationOrFinish()
        {
            if (PendingRewardPresentations.Count > 0)
            {
                RewardPresentation = PendingRewardPresentations[0];
                PendingRewardPresentations.RemoveAt(0);
                FlowStateMachine.Event(RewardsFlowEvent.Start);
            }
            else
            {
                Finish();
            }
        }

        private void CheckGameOverRewardsScreenRewards()
        {
            // FTUE packs are not part of this test; they are handled in the pack step.
            if (RewardPresentation.HasEventPoints() || RewardPresentation.HasGems() ||
                RewardPresentation.HasSparks() || RewardPresentation.HasPack() || RewardPresentation.HasCard())
            {
                ShowGameOverRewardsScreenRewards();
            }
            else
            {
                HandleGemsAndEventPointsComplete();
            }
        }

        private void ShowGameOverRewardsScreenRewards()
        {
            // HandleGemsAndEventPointsComplete is passed as the screen's completion callback, so
            // closing the rewards screen advances the flow to the pack step.
            ShowGameOverRewardsScreenSignal.Dispatch(RewardPresentation, HandleGemsAndEventPointsComplete,
                ShowGameOverRewardsPresentationType.ReplaceScreen);
        }

        public void HandleGemsAndEventPointsComplete()
        {
            FlowStateMachine.Event(RewardsFlowEvent.RewardsCollected);
        }

        private void CheckAndShowPacks()
        {
            if (RewardPresentation.HasFtuePacks())
            {
                ShowFtuePacks();
            }
            else
            {
                HandleOpeningPacksComplete();
            }
        }

        private void ShowFtuePacks()
        {
            //Show the PackOpeningScreen with the sequence to open the packs given as FTUE rewards
            ShowRewardedPacksSignal.Dispatch();
        }

        public void HandleShowingPacksComplete()
        {
            var screenConfig = new PackOpeningScreenConfig();
            screenConfig.Packs = PackConverter.ConvertUnopenedBoosterPacks(RewardPresentation.FtuePackContents);
            screenConfig.RecipeProgressions = DeckRecipeProgressForFtueGenerator.GenerateProgressionsForCurrentPlaceInFtue();
            screenConfig.InFtueMode = true;
            // The pack opening screen's completion fires RewardsCollected, which moves from
            // PackRewards back to Unstarted and on to the next presentation.
            screenConfig.OnComplete = HandleOpeningPacksComplete;
            ShowPackOpeningSignal.Dispatch(screenConfig);
        }

        public void HandleOpeningPacksComplete()
        {
            FlowStateMachine.Event(RewardsFlowEvent.RewardsCollected);
        }

        public void HandleSingleCardRewardComplete()
        {
            // Fires the same event as the other Handle methods, so the step it ends depends on the
            // current state.
            FlowStateMachine.Event(RewardsFlowEvent.RewardsCollected);
        }

        public void Finish()
        {
            // Called directly, so a null completion action would throw here.
            OnComplete();
        }

        #endregion
    }
}
