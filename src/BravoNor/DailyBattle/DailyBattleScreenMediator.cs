/*
 * Mediator that binds the daily battle screen view to the battle, progress, retry-timer, ad, sync
 * and overlay services. On register it subscribes to view and global signals and chooses the cycle
 * and battle: from the stored snapshot when returning from a battle, otherwise the current one. It
 * then builds the view data through the factory, pushes it to the view through the adapter, and
 * may play a reward animation. StartBattle writes a snapshot into the view context so the next
 * registration can reopen the same battle and compare win counts. Later events change fields of
 * the one held view data and reapply it.
 */
using System.Collections.Generic;
using BravoNor.CardInspection;
using BravoNor.Common;
using BravoNor.Core.Data;
using BravoNor.Core.Services;
using BravoNor.Common;
using BravoNor.DailyBattle;
using BravoNor.DeckRecipes;
using BravoNor.Engine.Utilities;
using BravoNor.LocalDataStore;
using BravoNor.NetworkRequest;
using BravoNor.PackOpening;
using BravoNor.Purchasing;
using BravoNor.Supersonic;
using BravoNor.UI.RewardFactory;
using strange.extensions.mediation.impl;

namespace BravoNor.DailyBattle
{
    public class DailyBattleScreenMediator : Mediator
    {
        [Inject] public DailyBattleScreenView View { private get; set; }
        [Inject] public DailyBattleScreenViewDataFactory DailyBattleScreenViewDataFactory { private get; set; }
        [Inject] public ScreenLoader ScreenLoader { private get; set; }
        
        [Inject] public DailyBattleUtility DailyBattleUtility { private get; set; }
        [Inject] public DailyBattleProgressUtility DailyBattleProgressUtility { private get; set; }
        
        [Inject] public ShowCardInspectionOverlaySignal ShowCardInspectionOverlaySignal { private get; set; }
        [Inject] public StartDailyBattleNodeSignal StartDailyBattleNodeSignal { private get; set; }
        
        [Inject] public NodeDataService NodeDataService { private get; set; }
        [Inject] public VideoAdAvailabilityChangedSignal VideoAdAvailabilityChangedSignal { private get; set; }
        [Inject] public DailyBattleRetryTimer DailyBattleRetryTimer { private get; set; }
        [Inject] public DailyBattleRetryTimerStatusChangedSignal DailyBattleRetryTimerStatusChangedSignal { private get; set; }
        [Inject] public SkipDailyBattleRetryTimerWithAdSignal SkipDailyBattleRetryTimerWithAdSignal { private get; set; }
        
        [Inject] public LocalDataProvider LocalDataProvider { private get; set; }
        [Inject] public UnopenedPacksService UnopenedPacksService { private get; set; }
        [Inject] public InitializePackOpeningSceneFromPlayerInventorySignal InitializePackOpeningSceneFromPlayerInventorySignal { private get; set; }
        [Inject] public ISyncCoordinator ServerSyncCoordinator { private get; set; }
        [Inject] public ShowScreenBlockingNetworkRequestSpinnerSignal ShowScreenBlockingNetworkRequestSpinnerSignal { private get; set; }
        [Inject] public HideScreenBlockingNetworkRequestSpinnerSignal HideScreenBlockingNetworkRequestSpinnerSignal { private get; set; }
        [Inject] public ShowRewardCardViewSignal ShowRewardOverlaySignal { private get; set; }
        [Inject] public ShowDeckRecipeInfoScreenSignal ShowDeckRecipeInfoScreenSignal { private get; set; }

        /// <summary>
        /// Set only by LoadBattleData, which must run before anything reads these; CurrentBattle is
        /// always CurrentBattleCycle.Battles[CurrentBattleIndex].
        /// </summary>
        private DailyBattleCycleConfig CurrentBattleCycle;
        private DailyBattleConfig CurrentBattle;
        private int CurrentBattleIndex;
        
        private readonly DailyBattleScreenViewDataAdapter DailyBattleScreenViewDataAdapter = new DailyBattleScreenViewDataAdapter();
        /// <summary>
        /// Filled once by the factory in OnRegister through ref, then kept for the screen's
        /// lifetime; handlers change single fields and reapply it, either fully or through the
        /// adapter's timer-only path.
        /// </summary>
        private DailyBattleScreenViewData DailyBattleScreenViewData;

        public override void OnRegister ()
        {
            base.OnRegister();

            View.CloseScreenRequestedSignal.AddListener(CloseScreen);
            View.StartBattleButtonClickedSignal.AddListener(StartBattle);
            View.WatchAdButtonClickedSignal.AddListener(ShowTimerSkipAd); 
            View.HeroIconClickedSignal.AddListener(ShowHeroInspectionScreen);
            View.RefreshBoosterRewardsTappedSignal.AddListener(HandleRefreshBoosterRewardsTapped);
            View.ShowcaseCardTappedSignal.AddListener(ShowCardInspectionView);
            View.ShowcaseDeckTappedSignal.AddListener(ShowDeckRecipeInfoScreenView); 
            View.RetryTimerCompleteSignal.AddListener(HandleRetryTimerComplete);
            View.DailyRewardTappedSignal.AddListener(HandleDailyRewardTapped);
            View.CumulativeRewardAtIndexTappedSignal.AddListener(HandleCumulativeRewardTapped);
            DailyBattleRetryTimerStatusChangedSignal.AddListener(HandleRetryTimerStatusChanged);
            VideoAdAvailabilityChangedSignal.AddListener(OnVideoAdAvailabilityChanged);

            // Must precede the factory call, because the fill and GetPlayButtonInteractable both
            // read the cycle and index chosen here.
            LoadBattleData();
            DailyBattleScreenViewDataFactory.FillDailyBattleScreenViewData(ref DailyBattleScreenViewData, CurrentBattleCycle, CurrentBattleIndex, View.RewardsComponentPrefab.WidgetData, View.DeckWidgetAssets, GetPlayButtonInteractable(), DailyBattleUtility.IsCurrentTimeValidForBattle());
            DailyBattleScreenViewDataAdapter.Apply(View, ref DailyBattleScreenViewData);
            // Runs after the first Apply so the animation plays on a populated view.
            CheckForRewardAnimation();
        }

        public override void OnRemove ()
        {
            base.OnRemove();

            View.CloseScreenRequestedSignal.RemoveListener(CloseScreen);
            View.StartBattleButtonClickedSignal.RemoveListener(StartBattle);
            View.RetryTimerCompleteSignal.RemoveListener(HandleRetryTimerComplete);
            View.WatchAdButtonClickedSignal.RemoveListener(ShowTimerSkipAd);
            View.HeroIconClickedSignal.RemoveListener(ShowHeroInspectionScreen);
            View.RefreshBoosterRewardsTappedSignal.RemoveListener(HandleRefreshBoosterRewardsTapped);
            VideoAdAvailabilityChangedSignal.RemoveListener(OnVideoAdAvailabilityChanged);
            DailyBattleRetryTimerStatusChangedSignal.RemoveListener(HandleRetryTimerStatusChanged);
        }

        private void UpdateTryToGetRewardsButtonViewState(ServerSyncResults results)
        {
            // True only when the sync results contain a PlayerInventory entry whose status is
            // Succeeded; a missing entry or any other status counts as false.
            bool didNeedToSyncPacks = results.SyncResults.ContainsKey(SyncDataType.PlayerInventory) 
                && results.SyncResults[SyncDataType.PlayerInventory] == SyncStatus.Succeeded;

            // Only reached when no packs were waiting, so a successful inventory sync hides the
            // refresh button, while a failed or absent one keeps it visible for another try;
            // interactivity is restored after HandleRefreshBoosterRewardsTapped disabled it.
            DailyBattleScreenViewData.RefreshRewardsVisible = !didNeedToSyncPacks;
            DailyBattleScreenViewData.RefreshRewardsInteractive = true;

            DailyBattleScreenViewDataAdapter.Apply(View, ref DailyBattleScreenViewData);
        }

        private string GetCurrentHeroId()
        {
            // The hero comes from the node config that the current battle points to, not from the
            // battle config itself.
            NodeConfig currentNode = NodeDataService.GetNode(CurrentBattle.NodeId);
            return currentNode.PlayerConfig.HeroId;
        }

        private void CheckForRewardAnimation()
        {
            // Animation is only considered when the screen was reopened from a battle with a
            // stored snapshot.
            if (!View.GetContext().LoadFromSnapshot || View.GetContext().BattleSnapshot == null) return;

            DailyBattleSnapshotModel snapshot = View.GetContext().BattleSnapshot;
            if (snapshot.ReplayingBattle) return; // already won, don't animate again

            string cycleId = CurrentBattleCycle.Id.ToString();
            // Compared against the snapshot taken in StartBattle: the battle was not complete when
            // started (not a replay) and is complete now, so it was won in that battle.
            bool isNowComplete = DailyBattleProgressUtility.IsBattleComplete(cycleId, CurrentBattleIndex);
            if (!isNowComplete) return; // didn't win, no animation

            int cyclewinsAtEnd = DailyBattleProgressUtility.GetCompletedBattleCountInCycle(cycleId);
            // For example, a snapshot taken with 2 wins in the cycle and 3 completed battles now
            // animates the progress from 2 to 3.
            View.PlayRewardAnimation(snapshot.CycleWinsAtStart, cyclewinsAtEnd);
        }

        private void StartBattle()
        {
            string cycleId = CurrentBattleCycle.Id.ToString();

            // Progress is captured before the battle starts so CheckForRewardAnimation can later
            // tell a first win from a replay and know the starting win count.
            DailyBattleSnapshotModel snapshotModel = new DailyBattleSnapshotModel
            {
                CycleId = cycleId,
                BattleIndex = CurrentBattleIndex,
                ReplayingBattle = DailyBattleProgressUtility.IsBattleComplete(cycleId, CurrentBattleIndex),
                CycleWinsAtStart = DailyBattleProgressUtility.GetCompletedBattleCountInCycle(cycleId),
            };

            // Setting these makes the next OnRegister restore this cycle and battle index from the
            // snapshot instead of looking up the current one.
            View.GetContext().BattleSnapshot = snapshotModel;
            View.GetContext().LoadFromSnapshot = true;

            StartDailyBattleNodeSignal.Dispatch(new StartDailyBattleCommandParams
            {
                CycleId = cycleId,
                BattleIndex = CurrentBattleIndex,
            });
        }

        private void CloseScreen()
        {
            // Returns to the screen registered under the name "LandingScreen" rather than just
            // popping this one.
            ScreenLoader.PopToScreen("LandingScreen");
        }

        private void LoadBattleData()
        {
            if (View.GetContext().LoadFromSnapshot) // we came from the battle screen
            {
                DailyBattleSnapshotModel snapshotModel = View.GetContext().BattleSnapshot;
                CurrentBattleCycle = DailyBattleUtility.FindCycleConfig(snapshotModel.CycleId);
                // Indexes the cycle's battle list with the stored index, so it relies on the found
                // cycle still having that battle.
                CurrentBattle = CurrentBattleCycle.Battles[snapshotModel.BattleIndex];
                CurrentBattleIndex = snapshotModel.BattleIndex;
            }
            else // we started from the Landing screen
            {
                // The out argument writes CurrentBattleIndex directly, so the next line can index
                // with it.
                CurrentBattleCycle = DailyBattleUtility.FindCurrentCycleAndBattleIndex(out CurrentBattleIndex);
                CurrentBattle = CurrentBattleCycle.Battles[CurrentBattleIndex];
            }
        }

        private void ShowCardInspectionView()
        {
            CardInspectionOverlayConfig overlayContext = new CardInspectionOverlayConfig
            {
                ItemsToBeViewed = new List<InspectionItem> { new InspectionItem(CurrentBattle.ShowcaseCardId) }
            };

            ShowCardInspectionOverlaySignal.Dispatch(overlayContext);
        }

        private void ShowDeckRecipeInfoScreenView()
        {
            // Opened with an Other origin and with new markers left in place on exit.
            var context = new DeckRecipeInfoScreenContext
            {
                ShownFrom = DeckRecipeInfoScreenShownFrom.Other,
                ClearNewMarkersOnExit = false,
                DeckRecipeId = CurrentBattle.ShowcaseDeckRecipeId
            };

            ShowDeckRecipeInfoScreenSignal.Dispatch(context);
        }
        
        private void ShowHeroInspectionScreen()
        {
            string heroId = GetCurrentHeroId();
            
            // Same overlay as the showcase card, but with hero purchase allowed.
            ShowCardInspectionOverlaySignal.Dispatch(new CardInspectionOverlayConfig
            {
                ItemsToBeViewed = new List<InspectionItem> { new InspectionItem(heroId) },
                AllowHeroPurchase = true
            });
        }

        private bool GetPlayButtonInteractable()
        {
            bool retryTimerActive = DailyBattleRetryTimer.IsActive;
            bool battleAlreadyComplete = DailyBattleProgressUtility.IsBattleComplete(CurrentBattleCycle.Id.ToString(), CurrentBattleIndex);
            // All three conditions must hold; for example, an inactive timer and an uncompleted
            // battle still give false when the current time is not valid for battles.
            return !retryTimerActive && !battleAlreadyComplete && DailyBattleUtility.IsCurrentTimeValidForBattle();
        }
        
        private void HandleRetryTimerComplete()
        {
            // Rebroadcasts through the global signal, so HandleRetryTimerStatusChanged, which
            // listens to it, refreshes this screen like any other status change.
            DailyBattleRetryTimerStatusChangedSignal.Dispatch();
        }

        private void OnVideoAdAvailabilityChanged(bool isAdAvailable)
        {
            // Visibility is recomputed by the factory instead of being taken from the argument.
            DailyBattleScreenViewData.WatchAdButtonVisible = DailyBattleScreenViewDataFactory.GetWatchAdButtonVisibility();
            // Pushes only the timer-related part of the view data, not the whole screen.
            DailyBattleScreenViewDataAdapter.ApplyReplayTimerData(View, ref DailyBattleScreenViewData);
        }

        private void HandleRetryTimerStatusChanged()
        {
            // Timer activity is one input of the play button rule, so both the button and the
            // timer display are recomputed together.
            DailyBattleScreenViewData.PlayButtonInteractable = GetPlayButtonInteractable();
            DailyBattleScreenViewData.RetryTimerVisible = DailyBattleRetryTimer.IsActive;
            DailyBattleScreenViewData.WatchAdButtonVisible = DailyBattleScreenViewDataFactory.GetWatchAdButtonVisibility();
            DailyBattleScreenViewDataAdapter.ApplyReplayTimerData(View, ref DailyBattleScreenViewData);
        }

        private void ShowTimerSkipAd()
        {
            SkipDailyBattleRetryTimerWithAdSignal.Dispatch();
        }
        
        private void HandleRefreshBoosterRewardsTapped()
        {
            // Without a pending booster reward flag in local data the tap is ignored, with no
            // spinner or sync.
            bool hasReward = LocalDataProvider.GetLocalData().AwaitingDailyBattleBoosterReward;
            if (!hasReward) return;

            ShowScreenBlockingNetworkRequestSpinnerSignal.Dispatch();
            // Stays disabled until the sync callback's no-packs path calls
            // UpdateTryToGetRewardsButtonViewState, which sets it interactive again.
            View.SetRefreshRewardsInteractive(false);
            // The request and its callback are registered before SyncData starts the sync, with
            // inventory marked as required to succeed.
            ServerSyncCoordinator.RequestSyncLevel(SyncDataType.PlayerInventory, SyncLevelRequired.MustSucceed, HandleServerSyncCompleted);
            ServerSyncCoordinator.SyncData();
        }

        private void HandleServerSyncCompleted(ServerSyncResults results)
        {
            // Hidden first, whatever the sync outcome.
            HideScreenBlockingNetworkRequestSpinnerSignal.Dispatch();

            // When packs are waiting, the pack-opening scene opens as an overlay and the refresh
            // button state is left untouched.
            if (UnopenedPacksService.HasPacksToOpen())
            {
                InitializePackOpeningSceneFromPlayerInventorySignal.Dispatch(new InitializePackOpeningSceneFromPlayerInventoryConfig { ShowAsOverlay = true });
            }
            else
            {
                UpdateTryToGetRewardsButtonViewState(results);
            }
        }

        private void HandleDailyRewardTapped()
        {
            DailyBattleRewards rewards = CurrentBattle.Rewards;
            // A cardId of -1 means there is no card to show, so the tap does nothing.
            if (rewards.cardId != -1)
            {
                ShowRewardOverlaySignal.Dispatch(rewards.cardId);
            }
        }

        private void HandleCumulativeRewardTapped(int rewardIndex)
        {
            Dictionary<string, DailyBattleRewards> rewardsByDay = CurrentBattleCycle.CumulativeRewards;
            // The tapped index is a position in this sorted key list; for example, with sorted
            // keys "1", "3", "7", index 1 selects "3". An index past the list's end throws.
            List<string> sortedDayKeys = DailyBattleProgressUtility.GetSortedCumulativeRewardsDayKeys(rewardsByDay);
            string tappedDayKey = sortedDayKeys[rewardIndex];
            DailyBattleRewards rewards = rewardsByDay[tappedDayKey];
            if (rewards.cardId != -1)
            {
                ShowRewardOverlaySignal.Dispatch(rewards.cardId);
            }
        }
    }
}
