/*
 * Builds the data for the daily battle screen by writing into a caller-owned
 * DailyBattleScreenViewData passed by ref. FillDailyBattleScreenViewData is the main entry point.
 * It copies fields from the chosen battle in the cycle and asks the progress, timer, node and
 * local-data services for state. It then runs private helpers that fill the showcase card or deck,
 * the per-day markers, today's reward and the cumulative rewards. GetWatchAdButtonVisibility is
 * also public and combines ad, network and clock-sync checks into one flag. All services arrive
 * through property injection and must be set before any fill call.
 */
using System.Collections.Generic;
using BravoNor;
using BravoNor.Core.Services;
using BravoNor.Core.Utilities;
using BravoNor.DailyBattle;
using BravoNor.DeckRecipes;
using BravoNor.DeckSelector;
using BravoNor.Engine.Utilities;
using BravoNor.Supersonic;
using BravoNor.UI;
using BravoNor.LocalDataStore;
using BravoNor.Utilities;
using UnityEngine;
using strange.extensions.injector.api;
using DailyBattleUtility = BravoNor.DailyBattle.DailyBattleUtility;

namespace BravoNor.DailyBattle
{
    public class DailyBattleScreenViewDataFactory
    {
        #region injections

        [Inject]
        public CardDataProvider CardDataProvider { private get; set; }

        [Inject]
        public DailyBattleUtility DailyBattleUtility { private get; set; }

        [Inject]
        public DailyBattleProgressUtility DailyBattleProgressUtility { private get; set; }

        [Inject]
        public DailyBattleRetryTimer DailyBattleRetryTimer { private get; set; }

        [Inject]
        public NodeDataService NodeDataService { private get; set; }

        [Inject]
        public ISupersonicFeatureThrottle SupersonicFeatureThrottle { private get; set; }

        [Inject]
        public ISupersonicClient SupersonicClient { private get; set; }

        [Inject]
        public IAdAvailabilityProvider AdAvailabilityProvider { private get; set; }

        [Inject]
        public DailyBattleRewardsComponentDataFactory RewardsComponentDataFactory { private get; set; }

        [Inject]
        public DeckRecipeProvider DeckRecipeProvider { private get; set; }

        [Inject]
        public FancyDeckWidgetDataFactory FancyDeckWidgetDataFactory { private get; set; }

        [Inject]
        public LocalDataProvider LocalDataProvider { private get; set; }

        [Inject]
        public ResourceLoader ResourceLoader { private get; set; }
        
        [Inject]
        public BravoNor.Common.IReachabilityDetector NetworkReachabilityDetector { private get; set; }

        [Inject]
        public BravoNor.NetworkRequest.ServerClientClockSyncDetector ServerClientClockSyncDetector { private get; set; }

        #endregion

        /// <summary>
        /// battleIndex must be a valid index into cycle.Battles, because it is used directly as an
        /// indexer here and in the day markers. The same object may be filled again, so the
        /// showcase helpers reset their fields to null first and a previous battle's card or deck
        /// does not linger.
        /// </summary>
        public void FillDailyBattleScreenViewData(
            ref DailyBattleScreenViewData viewData,
            DailyBattleCycleConfig cycle,
            int battleIndex,
            RewardsWidgetData rewardWidgetData,
            FancyDeckWidgetAssets deckWidgetAssets,
            bool playButtonInteractable,
            bool isBattleTimeValid)
        {
            var battle = cycle.Battles[battleIndex];
            viewData.TitleLocKey = battle.TitleLocKey;
            viewData.RulesLocKey = battle.RulesLocKey;
            viewData.BattleIconType = battle.IconType;
            // The win count is the number of completed battles in the cycle, looked up by the
            // cycle Id as a string, the key form used for every progress query in this class.
            viewData.WinCount = DailyBattleProgressUtility.GetCompletedBattleCountInCycle(cycle.Id.ToString());
            viewData.BattleCount = cycle.Battles.Count;
            viewData.BattleEndTime = DailyBattleUtility.GetBattleEndTime(cycle, battleIndex);
            viewData.CycleEndTime = DailyBattleUtility.GetCycleEndTime(cycle);
            viewData.RetryAfterLossEndTime = DailyBattleUtility.GetRetryAfterLossEndTime();
            viewData.PlayButtonInteractable = playButtonInteractable;
            viewData.RetryTimerVisible = DailyBattleRetryTimer.IsActive;
            viewData.WatchAdButtonVisible = GetWatchAdButtonVisibility();
            // The node lookup result is dereferenced without a null check, so battle.NodeId must
            // name a node the service knows.
            viewData.HeroId = NodeDataService.GetNode(battle.NodeId).PlayerConfig.HeroId;
            viewData.DayIsComplete = DailyBattleProgressUtility.IsBattleComplete(cycle.Id.ToString(), battleIndex);
            viewData.RefreshRewardsVisible = LocalDataProvider.GetLocalData().AwaitingDailyBattleBoosterReward;
            viewData.RefreshRewardsInteractive = true;
            // This flag is inverted: a false isBattleTimeValid from the caller switches the
            // clock-cheat state on.
            viewData.AntiClockCheatActive = !isBattleTimeValid;
            FillWithShowcaseCardData(ref viewData, battle);
            FillWithShowcaseDeckData(ref viewData, battle, deckWidgetAssets);
            FillWithDayMarkerData(ref viewData, cycle, battleIndex);
            // TodaysRewards is written directly through out, so it is null when the battle has no
            // rewards.
            FillWithTodaysRewardData(cycle, battle, rewardWidgetData, out viewData.TodaysRewards);
            FillWithRewardData(ref viewData, cycle, rewardWidgetData);
        }

        private void FillWithShowcaseCardData(
            ref DailyBattleScreenViewData viewData,
            DailyBattleConfig battle)
        {
            // -1 is the sentinel for no showcase card; the validator requires exactly one of card
            // or deck recipe, so normally only one of these two helpers sets a value.
            viewData.ShowcaseCardConfiguration = null;
            if (battle.ShowcaseCardId != -1)
            {
                var cardData = CardDataProvider.GetCardData(battle.ShowcaseCardId);
                viewData.ShowcaseCardConfiguration = CollectionCardFrameViewConfiguration.CreateFromCardData(
                    cardData,
                    LoadCardSprite(cardData));
            }
        }

        private void FillWithShowcaseDeckData(
            ref DailyBattleScreenViewData viewData,
            DailyBattleConfig battle,
            FancyDeckWidgetAssets deckWidgetAssets)
        {
            viewData.ShowcaseDeckConfiguration = null;
            if (!string.IsNullOrEmpty(battle.ShowcaseDeckRecipeId))
            {
                // An unknown recipe id leaves the deck configuration null rather than failing.
                var recipe = DeckRecipeProvider.TryFindDeckRecipe(battle.ShowcaseDeckRecipeId);
                if (recipe != null)
                {
                    viewData.ShowcaseDeckConfiguration = FancyDeckWidgetDataFactory
                        .CreateDataForRecipeDeck(
                            recipe,
                            deckWidgetAssets);
                }
            }
        }

        private void FillWithTodaysRewardData(
            DailyBattleCycleConfig cycle, 
            DailyBattleConfig battle,
            RewardsWidgetData rewardWidgetData,
            out GuiArguments todaysRewardArgs)
        {
            if (battle.Rewards == null)
            {
                todaysRewardArgs = null;
                return;
            }
            // Completion here is checked against the battle index for the present time, found
            // again from the clock, and not against the battleIndex passed to the outer fill; the
            // cycle returned by that lookup is discarded and the cycle parameter's Id is used.
            int currentBattleIndex;
            DailyBattleUtility.FindCurrentCycleAndBattleIndex(out currentBattleIndex);
            var isComplete = DailyBattleProgressUtility.IsBattleComplete(cycle.Id.ToString(), currentBattleIndex);
            todaysRewardArgs = RewardsComponentDataFactory
                .CreateDailyRewardsComponentGuiArgs(battle.Rewards, rewardWidgetData, isComplete);
        }

        private void FillWithRewardData(ref DailyBattleScreenViewData viewData, 
            DailyBattleCycleConfig cycle,
            RewardsWidgetData rewardWidgetData)
        {
            int rewardCount = cycle.CumulativeRewards.Count;
            viewData.CumulativeRewards = new List<GuiArguments>(rewardCount);

            // Sort the keys, which correspond to the day that each of these cumulative reward packages is unlocked on.
            // Create a list of rewards, in sorted order, and create guiArguments for each of them.
            List<string> dayKeys = DailyBattleProgressUtility.GetSortedCumulativeRewardsDayKeys(cycle.CumulativeRewards);
            int completedBattlesInCycle = DailyBattleProgressUtility.GetCompletedBattleCountInCycle(cycle.Id.ToString());
            // Each key is the day on which a reward unlocks, and the loop turns the keys into
            // consecutive ranges. For keys 2, 5 and 7 the passes give (previous 0, day 2), (2, 5)
            // and (5, 7), so each reward covers the battles after the previous threshold up to its
            // own. This relies on the keys arriving in ascending order.
            int previousRewardCount = 0;
            int rewardCountForDay = 0;
            for (int i = 0; i < dayKeys.Count; i++)
            {
                string key = dayKeys[i];
                int dayString;
                // A key that fails to parse leaves rewardCountForDay unchanged, giving that entry
                // an empty range equal to the previous one; the validator rejects non-numeric
                // keys.
                if (int.TryParse(key, out dayString))
                {
                    rewardCountForDay += (dayString - previousRewardCount);
                }
                var rewardConfig = cycle.CumulativeRewards[key];
                var guiArgs = RewardsComponentDataFactory.CreateCumulativeRewardsComponentGuiArgs(
                    rewardConfig, rewardWidgetData, rewardCountForDay, previousRewardCount, completedBattlesInCycle);
                previousRewardCount = rewardCountForDay;
                viewData.CumulativeRewards.Add(guiArgs);
            }
        }

        private void FillWithDayMarkerData(
            ref DailyBattleScreenViewData viewData,
            DailyBattleCycleConfig cycle,
            int battleIndex)
        {
            // One marker is made per battle, labeled from 1. With battleIndex 3, days 1 to 3 are
            // marked missed unless completed, day 4 is current, and days 5 to 7 are neither.
            viewData.DayMarkerData = new List<DailyBattleDayMarkerData>(cycle.Battles.Count);
            for (int i = 0; i < cycle.Battles.Count; i++)
            {
                bool isCurrent = i == battleIndex;
                bool isCompleted = DailyBattleProgressUtility.IsBattleComplete(cycle.Id.ToString(), i);
                var markerData = new DailyBattleDayMarkerData
                {
                    Label = (i + 1).ToString(),
                    IsCurrent = isCurrent,
                    IsCompleted = isCompleted,
                    IsMissed = !isCompleted && i < battleIndex
                };
                viewData.DayMarkerData.Add(markerData);
            }
        }

        public bool GetWatchAdButtonVisibility()
        {
            // With the ad feature off, the button is hidden before any other check runs.
            if (!SupersonicFeatureThrottle.IsSupersonicEnabled())
            {
                return false;
            }

            bool isNetworkConnected = NetworkReachabilityDetector.IsOnline;

            // Only necessary to hide the Watch button if the ad is unavailable for some reason other than an unfinished cooldown.
            // In that scenario, SupersonicFeatureThrottle will both disable the overall Watch button and show the cooldown timer.
            bool isCoreAdUnavailable = !SupersonicClient.IsRewardedVideoAvailable("BattleOfTheDayRetry");

            // Hide the Watch button and stop showing the "regular" retry countdown timer once the cap has been met
            bool hasReachedDailyCap = AdAvailabilityProvider.IsDailyCapReached("BattleOfTheDayRetry");

            // A client clock that is out of sync with the server also hides the button.
            bool isClientOutOfSyncWithServer = ServerClientClockSyncDetector.IsClientOutOfSyncWithServer;

            // hiding the ad is driven by the same timer that governs the mechanic unlock time
            bool makeAdButtonVisible = isNetworkConnected
                                       && isCoreAdUnavailable == false
                                       && !hasReachedDailyCap
                                       && DailyBattleRetryTimer.IsActive
                                       && !isClientOutOfSyncWithServer;

            // The result is true only when every condition above holds; all the queries run on
            // each call, since they are evaluated before being combined.
            return makeAdButtonVisible;
        }

        private Sprite LoadCardSprite(CardData data)
        {
            var resourceHelper = "Cards/GeneratedSprites/InCollection/";
            // The sprite path is the fixed folder followed by the card's PrefabName, so a card
            // with PrefabName X loads Cards/GeneratedSprites/InCollection/X from the resource
            // loader.
            var imageResourcePath = string.Format("{0}{1}", resourceHelper, data.PrefabName);
            
            return ResourceLoader.LoadResource<Sprite>(imageResourcePath);
        }
    }
}
