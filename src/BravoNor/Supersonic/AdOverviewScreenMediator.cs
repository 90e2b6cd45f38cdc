/*
 * Runs the rewarded-ad screen from the first preview to the final reward display. On registration
 * it shows the preview with the gem range from the reward table and whether a video is available,
 * and it subscribes to a reward poller. Watching an ad hides the screens and the close button,
 * then starts a timer that shows the close button again after a configured delay. When the ad
 * closes, it polls for rewards for the last requested placement and shows them one at a time
 * through the game-over rewards overlay, then shows the merged total. Closing the screen pops it,
 * requests a sync of every data type and dispatches the closed signal.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BravoNor.Common;
using BravoNor.CopernicusEvents;
using BravoNor.Engine.Utilities;
using BravoNor.GameOver;
using BravoNor.NetworkRequest;
using UnityEngine;
using strange.extensions.mediation.impl;

namespace BravoNor.Supersonic
{
    public class AdOverviewScreenMediator : Mediator
    {
        /// <summary>
        /// The same ad unit name is used for the availability checks and for ShowRewardedVideo, so
        /// all of them refer to one placement.
        /// </summary>
        private const string AD_UNIT_NAME = "DefaultRewardedVideo";
        private const string WATCH_AD_SOFT_LOCK_EXIT_TIMEOUT_TIME_GATS_KEY = "WatchAdSoftLockExitTimeout";
        private const float DEFAULT_WATCH_AD_SOFT_LOCK_EXIT_TIMEOUT_TIME = 10f;

        /// <summary>
        /// Full reward list from the last poll. BeginPollingForReward resets it to null.
        /// ProcessRewardsQueue compares against it to tell whether an overlay is already on screen,
        /// and it is later merged and reported.
        /// </summary>
        private IList<Rewards> ReceivedAdRewards;
        /// <summary>
        /// Rewards not yet shown; it is a copy of ReceivedAdRewards that shrinks by one per
        /// overlay.
        /// </summary>
        private Queue<Rewards> RewardsToShowQueue;
        /// <summary>
        /// Set in SetUpScreenForAdView and cleared in CleanUpScreenAfterAdView. It blocks a second
        /// ad start and tells CloseScreen to undo the ad setup.
        /// </summary>
        private bool IsAdCurrentlyPlaying;
        /// <summary>
        /// Kept so cleanup can stop the close-button timer. The coroutine sets it back to null
        /// itself when it finishes.
        /// </summary>
        private IEnumerator SoftLockPreventionCoroutine;
        /// <summary>
        /// Taken from the decider on each registration; OnRemove unsubscribes from this same
        /// instance.
        /// </summary>
        private IIncentivizedAdRewardPoller IncentivizedAdRewardPoller;

        [Inject] public AdOverviewScreenView View { private get; set; }
        [Inject] public ISupersonicClient SupersonicClient { private get; set; }
        [Inject] public ScreenLoader ScreenLoader { private get; set; }
        [Inject] public VideoAdClosedSignal VideoAdClosedSignal { private get; set; }
        [Inject] public AdOverviewScreenClosedSignal AdOverviewScreenClosedSignal { private get; set; }
        [Inject] public IEa2GameCurrencyEventReporter Ea2GameCurrencyEventReporter { private get; set; }
        [Inject] public IEa2UIBehaviorEventReporter Ea2UIBehaviorEventReporter { private get; set; }
        [Inject] public IncentivizedAdsRewardPollerDecider IncentivizedAdsRewardPollerDecider { private get; set; }
        [Inject] public ShowGenericErrorMessageBoxSignal ErrorDialogSignal { private get; set; }
        [Inject] public ShowGameOverRewardsScreenSignal ShowGameOverRewardsScreenSignal { private get; set; }
        [Inject] public ShowForegroundNetworkRequestSpinnerSignal ShowForegroundNetworkRequestSpinnerSignal { private get; set; }
        [Inject] public HideForegroundNetworkRequestSpinnerSignal HideForegroundNetworkRequestSpinnerSignal { private get; set; }
        [Inject] public ShowScreenBlockingNetworkRequestSpinnerSignal ShowScreenBlockingNetworkRequestSpinnerSignal { private get; set; }
        [Inject] public HideScreenBlockingNetworkRequestSpinnerSignal HideScreenBlockingNetworkRequestSpinnerSignal { private get; set; }
        [Inject] public IIncentivizedAdsRewardTableProvider IncentivizedAdsRewardTableProvider { private get; set; }
        [Inject] public NimbleNetwork NimbleNetwork { private get; set; }
        [Inject] public ISyncCoordinator ServerSyncCoordinator { private get; set; }
        [Inject] public GatsClientInterface GatsClient { private get; set; }

        public override void OnRegister()
        {
            base.OnRegister();
            // Every listener added here is removed in OnRemove with the same delegate.
            View.WatchAdButtonPressedSignal.AddListener(OnWatchAdPressed);
            View.CloseButtonPressedSignal.AddListener(CloseScreen);
            View.BackButtonPressedSignal.AddListener(OnBackButtonPressed);
            // Each time the view reports it opened, the engagement timer is reset, so time spent
            // is measured from this screen's display.
            View.AdOverviewScreenViewOpenedSignal.AddListener(Ea2UIBehaviorEventReporter.ResetTimeEngaged);

            bool isVideoAvailable = SupersonicClient.IsRewardedVideoAvailable(AD_UNIT_NAME);
            int minimumPossibleGemAwardAmount;
            int maximumPossibleGemAwardAmount;
            // These bounds feed the preview label, for example "5-20" for a table whose gems range
            // from 5 to 20.
            GetAdGemRewardRange(out minimumPossibleGemAwardAmount, out maximumPossibleGemAwardAmount);
            View.ShowInitialOverviewScreen(isVideoAvailable, minimumPossibleGemAwardAmount, maximumPossibleGemAwardAmount);

            // Both poller events are handled by this mediator, so it must stay registered until
            // polling ends.
            IncentivizedAdRewardPoller = IncentivizedAdsRewardPollerDecider.GetRewardPoller();
            IncentivizedAdRewardPoller.ErrorOccurred += OnIncentivizedAdRewardPollerErrorOccurred;
            IncentivizedAdRewardPoller.RewardsReceived += OnIncentivizedAdRewardPollerRewardsReceived;

        }

        public override void OnRemove()
        {
            base.OnRemove();
            View.WatchAdButtonPressedSignal.RemoveListener(OnWatchAdPressed);
            View.CloseButtonPressedSignal.RemoveListener(CloseScreen);
            View.BackButtonPressedSignal.RemoveListener(OnBackButtonPressed);
            View.AdOverviewScreenViewOpenedSignal.RemoveListener(Ea2UIBehaviorEventReporter.ResetTimeEngaged);

            IncentivizedAdRewardPoller.ErrorOccurred -= OnIncentivizedAdRewardPollerErrorOccurred;
            IncentivizedAdRewardPoller.RewardsReceived -= OnIncentivizedAdRewardPollerRewardsReceived;
        }

        /// <summary>
        /// Makes one pass over the reward table, keeping the smallest and largest gem values. For
        /// gems 10, 5 and 20 the result is min 5 and max 20. An empty table leaves min at
        /// int.MaxValue and max at int.MinValue.
        /// </summary>
        private void GetAdGemRewardRange(out int minimumGemAwardAmount, out int maximumGemAwardAmount)
        {
            List<AdWeightedRewardItemDto> rewardTable = IncentivizedAdsRewardTableProvider.GetAdRewardTable();
            minimumGemAwardAmount = int.MaxValue;
            maximumGemAwardAmount = int.MinValue;

            for (int i = 0; i < rewardTable.Count; i++)
            {
                int gemRewardAmount = rewardTable[i].reward.gems;

                if (gemRewardAmount < minimumGemAwardAmount)
                {
                    minimumGemAwardAmount = gemRewardAmount;
                }

                if (gemRewardAmount > maximumGemAwardAmount)
                {
                    maximumGemAwardAmount = gemRewardAmount;
                }
            }
        }

        /// <summary>
        /// Back acts only while the close button is shown. During an ad it does nothing until the
        /// timeout or cleanup shows the button again.
        /// </summary>
        private void OnBackButtonPressed()
        {
            if (View.IsCloseButtonVisible)
            {
                CloseScreen();
            }
        }

        private void CloseScreen()
        {
            // Closing during an ad (possible once the timer shows the button) stops the timer and
            // removes the ad-closed listener, so a later ad close does not start polling.
            if (IsAdCurrentlyPlaying)
            {
                CleanUpScreenAfterAdView();
            }

            ScreenLoader.PopScreenByName(AdOverviewScreenView.SCREEN_NAME);

            // Each sync data type is flagged AlwaysTry first, then one SyncData call runs them
            // together.
            foreach (var dataType in ServerSyncCoordinator.AllSyncDataTypes)
            {
                ServerSyncCoordinator.RequestSyncLevel(dataType, SyncLevelRequired.AlwaysTry, null);
            }

            ServerSyncCoordinator.SyncData();

            // The closed signal carries the placement of the last ad request, even if no ad was
            // watched on this visit.
            AdOverviewScreenClosedSignal.Dispatch(SupersonicClient.LastRequestedPlacement);
        }

        private void OnWatchAdPressed()
        {
            // The network check comes before the playing check, so an offline press always shows
            // the connection error.
            if (!NimbleNetwork.IsNetworkStatusOk())
            {
                ErrorDialogSignal.Dispatch(new GenericErrorMessageBoxParameters
                {
                    MessageText = View.InternetConnectionRequiredLocString
                });
                return;
            }

            if (IsAdCurrentlyPlaying)
            {
                return;
            }

            // The setup runs before the ad is shown so the ad-closed listener is attached before
            // any close event can arrive.
            SetUpScreenForAdView();
            SupersonicClient.ShowRewardedVideo(AD_UNIT_NAME);
        }

        /// <summary>
        /// The payload is not read. Cleanup restores the close button and removes this listener,
        /// then a blocking spinner covers the screen until the poller reports rewards or an error.
        /// </summary>
        private void OnAdClosed(AdEventPayload payload)
        {
            CleanUpScreenAfterAdView();
            ShowScreenBlockingNetworkRequestSpinnerSignal.Dispatch();
            BeginPollingForReward();
        }

        private void SetUpScreenForAdView()
        {
            View.HideScreens();
            View.SetCloseButtonVisible(false);
            ShowForegroundNetworkRequestSpinnerSignal.Dispatch();
            // The listener is attached only for the span of one ad and removed in
            // CleanUpScreenAfterAdView.
            VideoAdClosedSignal.AddListener(OnAdClosed);
            IsAdCurrentlyPlaying = true;

            // With the property missing the wait is 10 seconds, after which the player can leave
            // even if the ad never reports closing.
            float waitTimeForCloseButtonToEnable = GatsClient.GetFloatProperty(WATCH_AD_SOFT_LOCK_EXIT_TIMEOUT_TIME_GATS_KEY, DEFAULT_WATCH_AD_SOFT_LOCK_EXIT_TIMEOUT_TIME);
            SoftLockPreventionCoroutine = EnableCloseButtonAfterDelayCoroutine(waitTimeForCloseButtonToEnable);
            StartCoroutine(SoftLockPreventionCoroutine);
        }

        /// <summary>
        /// This handles the case where the timer already finished, because the field is null then.
        /// It also removes OnAdClosed even when it was never added.
        /// </summary>
        private void CleanUpScreenAfterAdView()
        {
            if (SoftLockPreventionCoroutine != null)
            {
                StopCoroutine(SoftLockPreventionCoroutine);
                SoftLockPreventionCoroutine = null;
            }

            View.SetCloseButtonVisible(true);
            HideForegroundNetworkRequestSpinnerSignal.Dispatch();
            VideoAdClosedSignal.RemoveListener(OnAdClosed);
            IsAdCurrentlyPlaying = false;
        }

        /// <summary>
        /// Only shows the close button. IsAdCurrentlyPlaying stays true, so a later close or
        /// ad-closed event still runs the full cleanup.
        /// </summary>
        private IEnumerator EnableCloseButtonAfterDelayCoroutine(float waitTime)
        {
            yield return new WaitForSeconds(waitTime);
            View.SetCloseButtonVisible(true);
            SoftLockPreventionCoroutine = null;
        }

        private void BeginPollingForReward()
        {
            // Clears the previous results so only this poll's rewards are used.
            ReceivedAdRewards = null;
            IncentivizedAdRewardPoller.BeginPollForRewards(SupersonicClient.LastRequestedPlacement);
        }

        /// <summary>
        /// The message text is not used. Closing first runs the sync and closed signal, and then
        /// the generic try-again dialog appears.
        /// </summary>
        private void OnIncentivizedAdRewardPollerErrorOccurred(string errorMessage)
        {
            HideScreenBlockingNetworkRequestSpinnerSignal.Dispatch();
            CloseScreen();
            ShowErrorDialog();
        }

        private void OnIncentivizedAdRewardPollerRewardsReceived(IList<Rewards> rewardsReceived)
        {
            ReceivedAdRewards = rewardsReceived;
            HideScreenBlockingNetworkRequestSpinnerSignal.Dispatch();

            // A copy is queued so ReceivedAdRewards keeps the full list for the progress check,
            // the merge and the report.
            RewardsToShowQueue = new Queue<Rewards>(ReceivedAdRewards);

            ProcessRewardsQueue();
        }

        /// <summary>
        /// Called first from the rewards handler and then as the overlay's completion callback.
        /// Each call either shows the next reward or finishes. Example with 3 rewards: the first
        /// call has count 3, equal to the total, so nothing is popped and one reward is shown. The
        /// next two calls pop the previous overlay and show another. The fourth call finds 0 left
        /// and finishes. An empty list goes straight to OnAllRewardsCollected.
        /// </summary>
        private void ProcessRewardsQueue()
        {
            if (RewardsToShowQueue.Count == 0)
            {
                OnAllRewardsCollected();
            }
            else
            {
                // A count below the total means an earlier overlay is still up, so it is popped
                // before the next one is pushed.
                if (RewardsToShowQueue.Count < ReceivedAdRewards.Count)
                {
                    ScreenLoader.PopScreenByName("GameOverRewards");
                }
                Rewards rewardToShow = RewardsToShowQueue.Dequeue();
                RewardPresentation presentation = BuildPresentationFromReward(rewardToShow);

                ShowGameOverRewardsScreenSignal.Dispatch(presentation, ProcessRewardsQueue, ShowGameOverRewardsPresentationType.OverlayScreen);
            }
        }

        /// <summary>
        /// Only gems, sparks and the view's title key are carried over into the overlay.
        /// </summary>
        private RewardPresentation BuildPresentationFromReward(Rewards reward)
        {
            RewardPresentation presentation = new RewardPresentation
            {
                TitleLocKey = View.WatchAdRewardTitleLocString,
                Gems = reward.Gems,
                Sparks = reward.Sparks
            };
            return presentation;
        }

        /// <summary>
        /// Reports the currency event and pops the last overlay. It then shows the summed rewards
        /// and rechecks availability to enable or disable the watch-another button.
        /// </summary>
        private void OnAllRewardsCollected()
        {
            SendCopernicusGameCurrencyEventData();

            ScreenLoader.PopScreenByName("GameOverRewards");
            Rewards mergedRewards = MergeRewards(ReceivedAdRewards);
            View.ShowObtainedReward(mergedRewards);

            bool isVideoAvailable = SupersonicClient.IsRewardedVideoAvailable(AD_UNIT_NAME);
            if (isVideoAvailable)
            {
                View.ShowEnabledWatchAnotherAdButton();
            }
            else
            {
                View.ShowDisabledWatchAnotherAdButton();
            }
        }

        /// <summary>
        /// Sums gems and sparks over the list. For (5 gems, 1 spark) and (10 gems, 0 sparks) the
        /// result is 15 gems and 1 spark. An empty list gives a freshly constructed Rewards.
        /// </summary>
        private Rewards MergeRewards(IList<Rewards> rewardsCollection)
        {
            Rewards mergedRewards = new Rewards();
            for (int i = 0; i < rewardsCollection.Count; i++)
            {
                Rewards rewardToMerge = rewardsCollection[i];
                mergedRewards.Gems += rewardToMerge.Gems;
                mergedRewards.Sparks += rewardToMerge.Sparks;
            }

            return mergedRewards;
        }

        private void ShowErrorDialog()
        {
            ErrorDialogSignal.Dispatch(new GenericErrorMessageBoxParameters
            {
                MessageText = View.TryAgainLocString
            });
        }


        private void SendCopernicusGameCurrencyEventData()
        {
            // Reports the full received list, not the merged total.
            Ea2GameCurrencyEventReporter.ReportEvent(ReceivedAdRewards);
        }
    }
}
