/*
 * A Unity screen view that turns setter calls into changes on scene objects, and turns button taps
 * into Strange signals that listeners subscribe to. It builds the showcase card, the deck widget,
 * the day markers and the reward components from prefabs on first need. It keeps them in private
 * fields and lists so later calls can reuse, resize or destroy them. Countdown labels get a
 * FormattedCountDownTextUpdaterView on demand, and Awake wires the retry label's completion to
 * RetryTimerCompleteSignal. The anti-clock-cheat flag is shared state: while it is set,
 * SetPlayButtonStatus keeps the play button non-interactable whatever it is passed.
 */
using System;
using System.Collections.Generic;
using BravoNor.Common;
using BravoNor.DailyBattle;
using BravoNor.UI;
using BravoNor.Utilities;
using strange.extensions.signal.impl;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace BravoNor.DailyBattle
{
    public class DailyBattleScreenView : ScreenView<DailyBattleScreenContext>
    {
        [Header("Assets")]
        public HeroCollectionIconMapping HeroIconMapping;
        public DailyBattleIconMap DailyBattleIconMap;
        public CollectionCardFrameView CardFramePrefab;
        public DailyBattleDayMarkerView DayMarkerPrefab;
        public FancyDeckWidgetView DeckWidgetPrefab;
        public FancyDeckWidgetAssets DeckWidgetAssets;
        /// <summary>
        /// Receives the win count as {0} and the battle count as {1}; for example, 3 and 5 give "3
        /// / 5".
        /// </summary>
        public string WinsCounterLabelFormatString = "{0} / {1}";

        [Header("In-scene Objects")]
        public LocalizedTextSetter TitleLabel;
        public LocalizedTextSetter RulesLabel;
        public Image BattleIcon;
        public HeroesImage HeroIcon;
        public RectTransform DayMarkerParent;
        public Transform DeckRecipeTargetPos;
        public Transform CardFrameTargetPos;
        public LocalizedTextSetter MissionCountdownTimerLabel;
        public string MissionCountdownTimerLocKey;
        public LocalizedTextSetter PlayAgainTomorrowCountdownTimerLabel;
        public string PlayAgainTomorrowCountdownTimerLocKey;
        public LocalizedTextSetter CycleCountdownTimerLabel;
        public string CycleCountdownTimerLocKey;
        public LocalizedTextSetter RetryCountdownTimerLabel;
        public string RetryCountdownTimerLocKey;
        public HeroesButton PlayButton;
        public string PlayButtonLocKey;
        public string PlayButtonDisabledClockCheatLocKey;
        public GameObject RetryTimerRoot;
        public Button WatchAdButton;
        public List<GameObject> ObjectsActiveOnlyWhenNoRewardsPending;
        public List<GameObject> ObjectsActiveOnlyWhenRewardsPending;
        public HeroesButton RefreshRewardsButton;
        public List<GameObject> ObjectsActiveOnlyWhenComplete;
        public List<GameObject> ObjectsActiveOnlyWhenIncomplete;
        public List<GameObject> ObjectsActiveOnlyWhenCardShowcased;
        public List<GameObject> ObjectsActiveOnlyWhenRecipeShowcased;
        public TextMeshProUGUI WinsCounterLabel;

        [Header("Rewards")]
        public Transform RewardsContainer;
        public RewardsComponent RewardsComponentPrefab;
        public RectTransform TodaysRewardTransform;

        /// <summary>
        /// Outgoing events; each Handle* method below dispatches one of these with no payload.
        /// </summary>
        public Signal HeroIconClickedSignal = new Signal();
        public Signal CloseScreenRequestedSignal = new Signal();
        public Signal StartBattleButtonClickedSignal = new Signal();
        public Signal WatchAdButtonClickedSignal = new Signal();
        public Signal RetryTimerCompleteSignal = new Signal();
        public Signal RefreshBoosterRewardsTappedSignal = new Signal();
        public Signal ShowcaseCardTappedSignal = new Signal();
        public Signal ShowcaseDeckTappedSignal = new Signal();
        public Signal DailyRewardTappedSignal = new Signal();
        /// <summary>
        /// Carries the position of the tapped component in InstantiatedCumulativeRewardsComponents,
        /// as bound by SetCumulativeRewardsComponentCount.
        /// </summary>
        public Signal<int> CumulativeRewardAtIndexTappedSignal = new Signal<int>();

        /// <summary>
        /// Created by the first Set*Configuration call or GetRewardsComponentForCurrentDay, then
        /// reused; the two Clear* methods destroy the showcase card and deck and null their fields.
        /// </summary>
        private CollectionCardFrameView InstantiatedShowcaseCard;
        private FancyDeckWidgetView InstantiatedShowcaseDeck;
        private RewardsComponent InstantiatedDailyRewardsComponent;

        /// <summary>
        /// List position i is the marker or reward for index i; the getters below rely on this.
        /// </summary>
        private readonly List<DailyBattleDayMarkerView> InstantiatedDayMarkerViews = new List<DailyBattleDayMarkerView>();
        private readonly List<RewardsComponent> InstantiatedCumulativeRewardsComponents = new List<RewardsComponent>();
        /// <summary>
        /// Written only by SetAntiClockCheatActive and read by SetPlayButtonStatus.
        /// </summary>
        private bool AntiCheatEnabled;

        protected override void Awake()
        {
            base.Awake();
            // The listener is attached here through GetOrAddComponent, so a later
            // ConfigureTimerLabel on the same label finds this same updater and keeps the
            // listener.
            AddTimerListener(RetryCountdownTimerLabel, () => RetryTimerCompleteSignal.Dispatch());
        }
        public void HandleShowcaseCardTapped()
        {
            ShowcaseCardTappedSignal.Dispatch();
        }
        public void HandleHeroIconClicked()
        {
            HeroIconClickedSignal.Dispatch();
        }

        public void HandleStartBattleButtonClicked()
        {
            StartBattleButtonClickedSignal.Dispatch();
        }

        public void HandleWatchAdButtonClicked()
        {
            WatchAdButtonClickedSignal.Dispatch();
        }
        public void HandleClosePressed()
        {
            CloseScreenRequestedSignal.Dispatch();
        }

        public void HandleRefreshBoosterRewardsTapped()
        {
            RefreshBoosterRewardsTappedSignal.Dispatch();
        }

        public void SetTitle(string titleLocKey)
        {
            if (TitleLabel != null)
            {
                TitleLabel.SetKey(titleLocKey);
            }
        }

        public void SetRules(string rulesLocKey)
        {
            if (RulesLabel != null)
            {
                RulesLabel.SetKey(rulesLocKey);
            }
        }

        public void SetBattleIcon(string iconKey)
        {
            if (DailyBattleIconMap != null && BattleIcon != null)
            {
                var newSprite = DailyBattleIconMap.GetIconOrDefault(iconKey);
                BattleIcon.sprite = newSprite;
            }
        }

        /// <summary>
        /// One end time drives two labels, each formatted with its own localization key.
        /// </summary>
        public void SetBattleEndTime(DateTime endTime)
        {
            ConfigureTimerLabel(MissionCountdownTimerLabel, MissionCountdownTimerLocKey, endTime);
            ConfigureTimerLabel(PlayAgainTomorrowCountdownTimerLabel, PlayAgainTomorrowCountdownTimerLocKey, endTime);
        }

        public void SetCycleEndTime(DateTime endTime)
        {
            ConfigureTimerLabel(CycleCountdownTimerLabel, CycleCountdownTimerLocKey, endTime);
        }

        public void SetRetryAfterLossEndTime(DateTime endTime)
        {
            ConfigureTimerLabel(RetryCountdownTimerLabel, RetryCountdownTimerLocKey, endTime);
        }

        /// <summary>
        /// Linear search by HeroId where the first match wins; with no match the current sprite
        /// stays as it is. HeroIconMapping must be assigned whenever HeroIcon is.
        /// </summary>
        public void SetHeroIcon(string playerHeroId)
        {
            if (HeroIcon == null)
            {
                return;
            }
            var heroConfigs = HeroIconMapping.HeroConfigs;
            foreach (var heroConfig in heroConfigs)
            {
                if (heroConfig.HeroId == playerHeroId)
                {
                    HeroIcon.sprite = heroConfig.Icon;
                    return;
                }
            }
        }

        public void SetWatchAdButtonVisibility(bool isActive)
        {
            if (WatchAdButton != null)
            {
                WatchAdButton.gameObject.SetActive(isActive);
            }
        }

        /// <summary>
        /// Root and label are toggled separately, so either one can be assigned without the other.
        /// </summary>
        public void SetRetryTimerVisibility(bool isActive)
        {
            if (RetryTimerRoot != null)
            {
                RetryTimerRoot.SetActive(isActive);
            }
            if (RetryCountdownTimerLabel != null)
            {
                RetryCountdownTimerLabel.gameObject.SetActive(isActive);
            }
        }

        public void SetPlayButtonStatus(bool isInteractable)
        {
            if (PlayButton != null)
            {
                // The anti-cheat flag overrides the argument; for example, passing true while the
                // flag is set still yields false.
                PlayButton.interactable = isInteractable && false == AntiCheatEnabled;
            }
        }

        /// <summary>
        /// Both lists are cleared before the chosen one is enabled, so an object listed in both
        /// ends up active.
        /// </summary>
        public void SetDayComplete(bool dayIsCompleted)
        {
            SetAllActive(ObjectsActiveOnlyWhenComplete, false);
            SetAllActive(ObjectsActiveOnlyWhenIncomplete, false);
            SetAllActive(dayIsCompleted ? ObjectsActiveOnlyWhenComplete : ObjectsActiveOnlyWhenIncomplete, true);
        }
        public void SetRefreshRewardsVisible(bool isVisible)
        {
            if (RefreshRewardsButton != null)
            {
                RefreshRewardsButton.gameObject.SetActive(isVisible);
            }
            SetAllActive(ObjectsActiveOnlyWhenNoRewardsPending, false);
            SetAllActive(ObjectsActiveOnlyWhenRewardsPending, false);
            // Same clear-then-enable pattern as SetDayComplete, keyed on whether the refresh
            // button is visible.
            SetAllActive(isVisible ? ObjectsActiveOnlyWhenRewardsPending : ObjectsActiveOnlyWhenNoRewardsPending, true);
        }

        public void SetRefreshRewardsInteractive(bool isInteractive)
        {
            if (RefreshRewardsButton != null)
            {
                RefreshRewardsButton.interactable = isInteractive;
            }
        }

        public void SetWinsCounterText(int wins, int battleCount)
        {
            if (WinsCounterLabel != null)
            {
                WinsCounterLabel.text = string.Format(WinsCounterLabelFormatString, wins, battleCount);
            }
        }

        /// <summary>
        /// The list itself must be non-null; there is no guard here.
        /// </summary>
        private void SetAllActive(IEnumerable<GameObject> objects, bool newActive)
        {
            foreach (var gameObject in objects)
            {
                gameObject.SetActive(newActive);
            }
        }

        /// <summary>
        /// Blanks the label, then points the updater at the label's settable text with the given
        /// pattern key, so the countdown is written into the text the label uses.
        /// </summary>
        private void ConfigureTimerLabel(LocalizedTextSetter timerLabel, string formatPatternLocKey, DateTime endTime)
        {
            if (timerLabel != null)
            {
                timerLabel.SetText(string.Empty);
                // Reusing an existing updater means repeat calls only retarget the end time
                // instead of stacking updaters.
                var countDownTextView = timerLabel.gameObject.GetOrAddComponent<FormattedCountDownTextUpdaterView>();
                countDownTextView.FormatPatternKey = formatPatternLocKey;
                countDownTextView.SettableText = timerLabel.SettableText;
                countDownTextView.SetEndOfCountdown(endTime);
            }
        }

        private void AddTimerListener(LocalizedTextSetter timerLabel, Action onComplete)
        {
            if (timerLabel != null)
            {
                var countdownView = timerLabel.gameObject.GetOrAddComponent<FormattedCountDownTextUpdaterView>();
                countdownView.CountDownCompleteSignal.AddListener(onComplete);
            }
        }

        /// <summary>
        /// Requires GetRewardsComponentForCurrentDay to have created the daily component first,
        /// because that field is used without a null check.
        /// </summary>
        public void PlayRewardAnimation(int completedMissionsBefore, int completedMissionsNow)
        {
            InstantiatedDailyRewardsComponent.AnimateCompleted();

            foreach (var rewardsComponent in InstantiatedCumulativeRewardsComponents)
            {
                rewardsComponent.AnimateCompleted();
            }
        }

        public void SetShowcaseCardConfiguration(CollectionCardFrameViewConfiguration showcaseCardConfiguration)
        {
            if (CardFramePrefab == null)
            {
                return;
            }
            if (InstantiatedShowcaseCard == null)
            {
                InstantiatedShowcaseCard = Instantiate(CardFramePrefab);

                // Passing false for worldPositionStays makes the card adopt local layout under the
                // target transform.
                InstantiatedShowcaseCard.transform.SetParent(CardFrameTargetPos, false);
                var canvasGroup = InstantiatedShowcaseCard.gameObject.AddComponent<CanvasGroup>();
                // With raycasts not blocked, taps pass through the card to whatever lies behind
                // it.
                canvasGroup.blocksRaycasts = false;
            }
            // The configuration is applied on every call, whether the card was just created or
            // reused.
            showcaseCardConfiguration.Apply(InstantiatedShowcaseCard);
        }

        public void ClearShowcaseCard()
        {
            if (InstantiatedShowcaseCard != null)
            {
                Destroy(InstantiatedShowcaseCard.gameObject);
                InstantiatedShowcaseCard = null;
            }
        }

        public void SetShowcaseDeckConfiguration(FancyDeckWidgetData showcaseDeckData)
        {
            if (DeckWidgetPrefab == null)
            {
                return;
            }
            if (InstantiatedShowcaseDeck == null)
            {
                InstantiatedShowcaseDeck = Instantiate(DeckWidgetPrefab);
                InstantiatedShowcaseDeck.transform.SetParent(DeckRecipeTargetPos, false);
                // The tap listener is added only when the widget is created, so repeated
                // configuration adds no duplicate listeners.
                InstantiatedShowcaseDeck.OnTappedSignal.AddListener(() => ShowcaseDeckTappedSignal.Dispatch());
            }

            var adapter = new FancyDeckWidgetViewAdapter();
            adapter.Apply(InstantiatedShowcaseDeck, ref showcaseDeckData);
        }

        public void ClearShowcaseDeck()
        {
            if (InstantiatedShowcaseDeck != null)
            {
                Destroy(InstantiatedShowcaseDeck.gameObject);
                InstantiatedShowcaseDeck = null;
            }
        }

        public void SetShowcaseToDeckMode(bool deckMode)
        {
            SetAllActive(ObjectsActiveOnlyWhenCardShowcased, false);
            SetAllActive(ObjectsActiveOnlyWhenRecipeShowcased, false);
            SetAllActive(deckMode ? ObjectsActiveOnlyWhenRecipeShowcased : ObjectsActiveOnlyWhenCardShowcased, true);
        }

        /// <summary>
        /// Shrinks by destroying markers from the front and grows by appending at the end. For
        /// example, going from 5 markers to 3 destroys indices 0 and 1, and the old indices 2 to 4
        /// become 0 to 2. Markers must be configured again after a resize.
        /// </summary>
        public void SetDayMarkerCount(int dayMarkerCount)
        {
            if (DayMarkerPrefab == null)
            {
                return;
            }
            if (InstantiatedDayMarkerViews.Count > dayMarkerCount)
            {
                var numToRemove = InstantiatedDayMarkerViews.Count - dayMarkerCount;
                for (var i = 0; i < numToRemove; ++i)
                {
                    Destroy(InstantiatedDayMarkerViews[i].gameObject);
                }
                InstantiatedDayMarkerViews.RemoveRange(0, numToRemove);
            }
            if (InstantiatedDayMarkerViews.Count < dayMarkerCount)
            {
                var numToAdd = dayMarkerCount - InstantiatedDayMarkerViews.Count;
                for (var i = 0; i < numToAdd; ++i)
                {
                    var instantiatedView = Instantiate(DayMarkerPrefab);
                    instantiatedView.transform.SetParent(DayMarkerParent, false);
                    InstantiatedDayMarkerViews.Add(instantiatedView);
                }
            }
        }

        /// <summary>
        /// Only the list's own bounds check applies; battleIndex must be below the last marker
        /// count.
        /// </summary>
        public DailyBattleDayMarkerView GetDayMarkerViewForBattleIndex(int battleIndex)
        {
            return InstantiatedDayMarkerViews[battleIndex];
        }

        /// <summary>
        /// The component is created once and its tap listener is added only then. If the factory
        /// returns null, nothing is wired, null is returned, and the next call tries again.
        /// </summary>
        public RewardsComponent GetRewardsComponentForCurrentDay()
        {
            if (InstantiatedDailyRewardsComponent == null)
            {
                InstantiatedDailyRewardsComponent = DailyBattleRewardsComponentFactory.CreateRewardComponent(RewardsComponentPrefab, TodaysRewardTransform);

                if (InstantiatedDailyRewardsComponent != null)
                {
                    InstantiatedDailyRewardsComponent.CollectButton.TapSignal.AddListener(() => DailyRewardTappedSignal.Dispatch());
                }
            }

            return InstantiatedDailyRewardsComponent;
        }

        public void SetCumulativeRewardsComponentCount(int cumulativeRewardCount)
        {
            if (RewardsComponentPrefab == null)
            {
                return;
            }
            // When the count already matches, the method returns early and the existing tap
            // bindings are kept.
            if (InstantiatedCumulativeRewardsComponents.Count == cumulativeRewardCount)
            {
                return;
            }
            // Trims from the front as SetDayMarkerCount does; for example, going from 4 to 2
            // destroys indices 0 and 1.
            if (InstantiatedCumulativeRewardsComponents.Count > cumulativeRewardCount)
            {
                var numToRemove = InstantiatedCumulativeRewardsComponents.Count - cumulativeRewardCount;
                for (var i = 0; i < numToRemove; ++i)
                {
                    Destroy(InstantiatedCumulativeRewardsComponents[i].gameObject);
                }
                InstantiatedCumulativeRewardsComponents.RemoveRange(0, numToRemove);
            }
            if (InstantiatedCumulativeRewardsComponents.Count < cumulativeRewardCount)
            {
                var numToAdd = cumulativeRewardCount - InstantiatedCumulativeRewardsComponents.Count;
                for (var i = 0; i < numToAdd; ++i)
                {
                    var instantiatedComponent = DailyBattleRewardsComponentFactory.CreateRewardComponent(RewardsComponentPrefab, RewardsContainer);
                    InstantiatedCumulativeRewardsComponents.Add(instantiatedComponent);
                }
            }
            // After any resize, every collect button is cleared and rebound, so the index it
            // dispatches matches its current list position.
            for (int i = 0; i < InstantiatedCumulativeRewardsComponents.Count; i++)
            {
                // Copies the loop variable so each closure dispatches its own index, not the value
                // i has when the loop ends.
                var localIdx = i;
                var rewardsComponent = InstantiatedCumulativeRewardsComponents[i];
                rewardsComponent.CollectButton.ClearTapListeners();
                rewardsComponent.CollectButton.TapSignal.AddListener(() => CumulativeRewardAtIndexTappedSignal.Dispatch(localIdx));
            }
        }

        public RewardsComponent GetCumulativeRewardsComponent(int i)
        {
            return InstantiatedCumulativeRewardsComponents[i];
        }

        /// <summary>
        /// PlayButton must be assigned, since its label is set without a null check. Turning the
        /// flag off only switches the label; the button's interactability changes on the next
        /// SetPlayButtonStatus call.
        /// </summary>
        public void SetAntiClockCheatActive(bool antiCheatEnabled)
        {
            AntiCheatEnabled = antiCheatEnabled;
            var locKey = antiCheatEnabled ? PlayButtonDisabledClockCheatLocKey : PlayButtonLocKey;
            PlayButton.SetLabel(locKey);

            
            if (antiCheatEnabled)
            {
                //this ensures the button is visually disabled
                SetPlayButtonStatus(false);
            }
        }
    }
}
