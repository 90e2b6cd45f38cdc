/*
 * Drives the scheduled-event hub screen: on registration it gives the boost provider a chance to
 * charge, reads the event id from the view's context, looks up that event's configuration and
 * fills the view's header, countdown, bonus colors, progress bar, reward card, multiplier labels,
 * purchase offers, daily battle button and boost icon. It then listens for view taps and for
 * inventory and boost updates. When an inventory change raises the earned points, it hides the
 * purchase offers and runs a bar animation that pauses at each full bar to play the reward
 * collect, refresh the views, report the card and record it as new, then resumes. Dismiss requests
 * are ignored while that animation runs; otherwise dismissal slides the screen out and pops it by
 * name.
 */
using System;
using System.Collections.Generic;
using BravoNor.CardInspection;
using BravoNor.Common;
using BravoNor.Core.Utilities;
using BravoNor.CopernicusEvents;
using BravoNor.DailyBattle;
using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Engine.Data;
using BravoNor.Engine.Utilities;
using BravoNor.Game;
using BravoNor.HeroSelect;
using BravoNor.Inventory;
using BravoNor.Purchasing;
using BravoNor.UI;
using BravoNor.Utilities;
using strange.extensions.mediation.impl;
using TMPro;
using UnityEngine;

namespace BravoNor.ScheduledEvents
{
    using Sku = ValidationAndParsing.Sku;
    public class ScheduledEventHubScreenMediator : Mediator
    {
        /// <summary>
        /// Taken from the view on registration; its EventId picks the event shown, both at setup
        /// and when the reward card is tapped.
        /// </summary>
        private ScheduledEventHubScreenContext Context;
        /// <summary>
        /// Added to the timer label only when the event is active, so it stays null for expired or
        /// inactive events.
        /// </summary>
        private FormattedCountDownTextUpdaterView CountdownTimerUpdater;
        /// <summary>
        /// Set by ConfigureViewForCurrentStatusInEvent and left null when no configuration matches
        /// the id; UpdateCurrentPoints then does nothing, and the collect callback reads it again
        /// to refresh the views.
        /// </summary>
        private EventConfiguration EventConfig;
        /// <summary>
        /// Last known earned points for the event, the baseline HandlePlayerInventoryUpdated
        /// subtracts to find how many points an inventory change added.
        /// </summary>
        private int CurrentEventPoints;
        /// <summary>
        /// True from the start of the points animation until its finish callback;
        /// HandleDismissRequested returns early while it is set.
        /// </summary>
        private bool PlayingPointsAndRewardsAnimation;

        [Inject]
        public ScheduledEventHubScreenView View { private get; set; }
        
        [Inject]
        public ScreenLoader ScreenLoader { private get; set; }
        
        [Inject]
        public ScheduledEventsUtility ScheduledEventsUtility { private get; set; }
        
        [Inject]
        public ResourceLoader ResourceLoader { private get; set; }

        [Inject]
        public CardDataProvider CardDataProvider { private get; set; }

        [Inject]
        public ShowCardInspectionOverlaySignal ShowCardInspectionOverlaySignal { private get; set; }

        [Inject]
        public LocalizationMapper LocalizationMapper { private get; set; }

        [Inject]
        public ShowScheduledEventInfoScreenSignal ShowScheduledEventInfoScreenSignal { private get; set; }
        
        [Inject]
        public ScheduledEventBoostProvider ScheduledEventBoostProvider { private get; set; }

        [Inject]
        public PurchaseEventPointsUtility PurchaseEventPointsUtility { private get; set; }
        
        [Inject]
        public PurchaseEventBoostsTopOffUtility PurchaseEventBoostsTopOffUtility { private get; set; }
        
        [Inject]
        public PlayerInventoryModifiedSignal PlayerInventoryModifiedSignal { private get; set; }
        
        [Inject]
        public ScheduledEventBoostsUpdatedSignal ScheduledEventBoostsUpdatedSignal { private get; set; }
        
        [Inject]
        public ChannelLogger ChannelLogger { private get; set; }
        
        [Inject]
        public GenericSoundSignal GenericSoundSignal { private get; set; }

        [Inject]
        public ShowCardColorDescriptionSignal ShowCardColorDescriptionSignal { private get; set; }

        [Inject]
        public IScheduledEventGameCurrencyEventReporter ScheduledEventGameCurrencyEventReporter { private get; set; }

        [Inject]
        public StringFormatter StringFormatter { private get; set; }

        [Inject]
        public NewCardDataProvider NewCardDataProvider { private get; set; }
        
        [Inject]
        public PlayerInventoryHolder PlayerInventoryHolder { private get; set; }
        
        [Inject]
        public ShowDailyBattleScreenSignal ShowDailyBattleScreenSignal { private get; set; }

        [Inject]
        public DailyBattleUtility DailyBattleUtility { private get; set; }
        
        [Inject]
        public ThrottleLookup ThrottleLookup { private get; set; }

        /// <summary>
        /// Boost charging runs first so the boost icon and top-off offer configured below read the
        /// charged counts. The view is filled before the slide-in plays, and UpdateCurrentPoints
        /// runs last to set the baseline that later point gains are measured against.
        /// </summary>
        public override void OnRegister()
        {
            ScheduledEventBoostProvider.ChargeBoostsIfAppropriate();
            Context = View.GetContext();

            View.DismissRequestedSignal.AddListener(HandleDismissRequested);
            View.RewardCardTappedSignal.AddListener(HandleRewardCardTapped);
            View.ShowInfoScreenSignal.AddListener(HandleInfoButtonTapped);
            View.BonusColorIconTappedSignal.AddListener(HandleBonusColorTapped);
            View.DailyBattleButtonTappedSignal.AddListener(HandleDailyBattleButtonTapped);
            ConfigureViewForCurrentStatusInEvent(Context.EventId);
            View.EntranceAnimation.PlaySlideIn();

            PlayerInventoryModifiedSignal.AddListener(HandlePlayerInventoryUpdated);
            ScheduledEventBoostsUpdatedSignal.AddListener(UpdateBoostViews);

            AttachRewardViewSignalsForSounds();
            
            UpdateCurrentPoints();
        }

        public override void OnRemove()
        {
            View.RewardCardTappedSignal.RemoveListener(HandleRewardCardTapped);
            View.ShowInfoScreenSignal.RemoveListener(HandleInfoButtonTapped);
            View.DailyBattleButtonTappedSignal.RemoveListener(HandleDailyBattleButtonTapped);
            PlayerInventoryModifiedSignal.RemoveListener(HandlePlayerInventoryUpdated);
            ScheduledEventBoostsUpdatedSignal.RemoveListener(UpdateBoostViews);
        }

        /// <summary>
        /// Forwards each of the reward view's four tween start and finish signals to a generic
        /// sound, using the sound the reward view holds for that tween.
        /// </summary>
        private void AttachRewardViewSignalsForSounds()
        {
            ScheduledEventRewardView eventRewardView = View.RewardView;

            eventRewardView.OnBarToDisplayTweenStartedSignal.AddListener(
                () => GenericSoundSignal.Dispatch(GenericSoundData.GetInstance(eventRewardView.BarToDisplayTweenStartSound)));
            eventRewardView.OnBarToDisplayTweenFinishedSignal.AddListener(() =>
                GenericSoundSignal.Dispatch(GenericSoundData.GetInstance(eventRewardView.BarToDisplayTweenEndSound)));
            eventRewardView.OnDisplayToCollectTweenStartedSignal.AddListener(() =>
                GenericSoundSignal.Dispatch(GenericSoundData.GetInstance(eventRewardView.DisplayToCollectTweenStartSound)));
            eventRewardView.OnDisplayToCollectTweenFinishedSignal.AddListener(() =>
                GenericSoundSignal.Dispatch(GenericSoundData.GetInstance(eventRewardView.DisplayToCollectTweenEndSound)));
        }
           
        private void HandleBonusColorTapped(CardColor cardColor)
        {
            ShowCardColorDescriptionSignal.Dispatch(cardColor);
        }

        /// <summary>
        /// Returns early and leaves the view unconfigured when no configuration matches the id.
        /// Expiry and completion are read once here and used both to choose the view state and to
        /// gate the daily battle button.
        /// </summary>
        private void ConfigureViewForCurrentStatusInEvent(int eventId)
        {
            EventConfig = ScheduledEventsUtility.FindEventConfiguration(eventId);
            if (EventConfig == null) return;
            bool isExpired = ScheduledEventsUtility.IsEventExpired(EventConfig);
            bool isCompleted = ScheduledEventsUtility.HasUserCompletedEvent(EventConfig.EventId);
            var eventState = GetViewEventState(isExpired, isCompleted);
            View.SetEventState(eventState);
            
            ConfigureHeaderLabel(EventConfig);
            ConfigureCountdownTimer(EventConfig);
            ConfigureBonusColorIcons(EventConfig);
            ConfigureProgressBar(EventConfig);
            ConfigureRewardCardView(EventConfig);
            ConfigureBoostMultiplierLabels();
            ConfigurePurchasePointsView(EventConfig);
            ConfigurePurchaseBoostsTopOffView();
            ConfigureDailyBattleButton(isCompleted);
            // True marks this as the initial setup; later boost updates pass false.
            ConfigureBoostIcon(true);
        }

        /// <summary>
        /// This only ever switches the button on. It needs the feature toggle enabled, the event
        /// not completed, and a current daily battle whose showcase card is this event's reward
        /// card; in every other case the view's activation state is left as it is.
        /// </summary>
        private void ConfigureDailyBattleButton(bool isCompleted)
        {
            if (ThrottleLookup.IsThrottleEnabled(GatsFeatureToggleKeys.BattleOfTheDay) && !isCompleted)
            {
                DailyBattleConfig battle = DailyBattleUtility.FindCurrentBattle();
                if (battle != null && battle.ShowcaseCardId == EventConfig.Card)
                {
                    View.SetDailyBattleButtonActivationState(true);
                }
            }
        }

        private void ConfigureHeaderLabel(EventConfiguration eventConfig)
        {
            View.SetHeaderLabel(ScheduledEventsUtility.GetHubHeaderKeyForEvent(eventConfig.EventId));
        }
        
        /// <summary>
        /// Expired takes precedence over completed, so an event the user finished but that has
        /// since expired shows as Expired.
        /// </summary>
        private static ScheduledEventHubScreenView.EventState GetViewEventState(bool isExpired, bool isCompleted)
        {
            ScheduledEventHubScreenView.EventState state;
            if (isExpired)
            {
                state = ScheduledEventHubScreenView.EventState.Expired;
            }
            else if (isCompleted)
            {
                state = ScheduledEventHubScreenView.EventState.Completed;
            }
            else
            {
                state = ScheduledEventHubScreenView.EventState.Active;                
            }
            return state;
        }

        /// <summary>
        /// For an active event, adds a countdown component to the timer label that formats with the
        /// view's localization key and counts down to the event end date, given as a Unix timestamp
        /// in seconds. When the countdown completes, the label switches to the expired text; an
        /// inactive event shows that text at once.
        /// </summary>
        private void ConfigureCountdownTimer(EventConfiguration eventConfig)
        {
            bool isEventActive = ScheduledEventsUtility.IsEventActive(eventConfig);
            if (isEventActive)
            {
                CountdownTimerUpdater = View.EventTimerLabel.gameObject.AddComponent<FormattedCountDownTextUpdaterView>();
                CountdownTimerUpdater.FormatPatternKey = View.EventTimerFormatLocKey;
                CountdownTimerUpdater.SettableText = new TextMeshProUguiSettableText(View.EventTimerLabel);
                DateTime eventEndTime = DateTimeUtils.UnixTimestampInSecondsToDateTime(eventConfig.EndDate);
                CountdownTimerUpdater.CountDownCompleteSignal.AddListener(HandleCountdownExpired);
                CountdownTimerUpdater.SetEndOfCountdown(eventEndTime);
            }
            else
            {
                HandleCountdownExpired();
            }
        }

        private void HandleCountdownExpired()
        {
            string expiredText = LocalizationMapper.TranslateString(View.EventExpiredLocKey);
            View.EventTimerLabel.text = expiredText;
        }
        
        private void ConfigureBonusColorIcons(EventConfiguration eventConfig)
        {
            CardColor color = ScheduledEventsUtility.GetBonusColorsForLocalUserInEvent(eventConfig);
            View.SetBonusIconsForColor(color);
        }

        /// <summary>
        /// Also runs again after each reward collect during the points animation, so the bar
        /// reflects the new total; the store-number formatter is set each time.
        /// </summary>
        private void ConfigureProgressBar(EventConfiguration eventConfig)
        {
            int eventPointsEarned = ScheduledEventsUtility.GetEarnedEventPointsForEvent(eventConfig.EventId);
            ScheduledEventBarView progressBar = View.ProgressBar;
            progressBar.ProgressBar.SetValueFormatter(StringFormatter.FormatAsStoreNumber);
            progressBar.SetProgressBar(eventConfig.Thresholds.ToArray(), eventPointsEarned);
        }

        private void ConfigureRewardCardView(EventConfiguration eventConfig)
        {
            // Builds the frame for the event's reward card inside the reward view.
            CollectionCardFrameView frameView = View.RewardView.InstantiateAndAttachCardFrameView(ResourceLoader, CardDataProvider, eventConfig.Card);
            // The CanvasGroup added here is what the raycast setting below applies to.
            CanvasGroup canvasGroup = frameView.gameObject.AddComponent<CanvasGroup>();
            // Turn off raycasts for now until/if we want to turn them back on for some use case
            canvasGroup.blocksRaycasts = false;
            // The counter shows completed thresholds out of all thresholds, e.g. 2 of 5 reward
            // cards earned.
            View.RewardView.SetCardsOwnedCounter(ScheduledEventsUtility.GetCountOfCompletedThresholds(eventConfig),
                eventConfig.Thresholds.Count);
        }

        /// <summary>
        /// A "current/max" counter appears only when more than one boost can be held: 2 held out of
        /// 3 gives "2/3", while a max of 1 gives an empty string. With no free space the timer
        /// shows as full; otherwise it counts down to the next refresh time and is handed
        /// ChargeBoostsIfAppropriate to call.
        /// </summary>
        private void ConfigureBoostIcon(bool initialState)
        {
            int maxBoostCount = ScheduledEventBoostProvider.MaxBoostCount;
            string boostCounterText = maxBoostCount > 1
                ? $"{ScheduledEventBoostProvider.CurrentBoostCount}/{maxBoostCount}"
                : string.Empty;

            bool isMaxBoost = ScheduledEventBoostProvider.AvailableSpace() == 0;
            View.BoostIconView.SetBoostsAvailable(isMaxBoost, boostCounterText, initialState);

            if (isMaxBoost)
            {
                View.BoostIconView.SetTimerFull();
            }
            else
            {
                DateTime timeOfNextBoostUtc = ScheduledEventBoostProvider.GetNextRefreshTimeUtc();
                View.BoostIconView.SetManualTimerCountdown(timeOfNextBoostUtc,
                    ScheduledEventBoostProvider.MaxBoostCount, ScheduledEventBoostProvider.ChargeBoostsIfAppropriate);
            }
        }

        /// <summary>
        /// Shows the event point multipliers for counts 1 and 2 with an X suffix, so 1.5 becomes
        /// "1.5X"; either label may be absent from the view and is then skipped.
        /// </summary>
        private void ConfigureBoostMultiplierLabels()
        {
			float singleWeaknessMultiplier = ScheduledEventsUtility.GetEventPointMultiplier(1);
            float twoWeaknessMultipler = ScheduledEventsUtility.GetEventPointMultiplier(2);

            if (View.SingleClassBonusMultiplierLabel != null)
            {
                View.SingleClassBonusMultiplierLabel.text = $"{singleWeaknessMultiplier}X";
            }

            if (View.TwoClassBonusMultiplierLabel != null)
            {
                View.TwoClassBonusMultiplierLabel.text = $"{twoWeaknessMultipler}X";
            }
        }

        /// <summary>
        /// Runs on boost updates and redraws the boost icon as a non-initial state before
        /// refreshing the top-off offer.
        /// </summary>
        private void UpdateBoostViews()
        {
            ConfigureBoostIcon(false);
            ConfigurePurchaseBoostsTopOffView();
        }
        
        /// <summary>
        /// Hidden first so it stays hidden when no SKU exists. The event id and SKU are set before
        /// reactivation because the purchase points mediator checks the SKU each time the object is
        /// enabled.
        /// </summary>
        private void ConfigurePurchasePointsView(EventConfiguration eventConfiguration)
        {
            View.PurchasePointsView.gameObject.SetActive(false);
            
            Sku purchasePointsSku = GetPurchaseEventPointsSku(eventConfiguration);
            if (purchasePointsSku == null) return;
            
            View.PurchasePointsView.EventId = eventConfiguration.EventId;
            View.PurchasePointsView.Sku = purchasePointsSku;
            View.PurchasePointsView.gameObject.SetActive(true);
        }

        /// <summary>
        /// Returns null when no purchase info exists for the next threshold, and logs that case at
        /// debug level.
        /// </summary>
        private Sku GetPurchaseEventPointsSku(EventConfiguration eventConfiguration)
        {
            PurchaseEventPointsInfo purchaseEventPointsInfo = PurchaseEventPointsUtility.GetNextThresholdPurchaseInfo(eventConfiguration);
            if (purchaseEventPointsInfo != null) return purchaseEventPointsInfo.Sku;
            ChannelLogger.LogDebug("SCHEDULED_EVENTS", $"Could not get purchaseEventPointsInfo for event:{eventConfiguration.EventId}");
            return null;
        }

        /// <summary>
        /// The SKU is assigned even when it is null, and the view is shown again only when a SKU
        /// exists.
        /// </summary>
        private void ConfigurePurchaseBoostsTopOffView()
        {
            View.PurchaseBoostsTopOffView.gameObject.SetActive(false);
            
            Sku purchaseBoostsTopOffSku = GetPurchaseBoostsTopOffSku();
            View.PurchaseBoostsTopOffView.Sku = purchaseBoostsTopOffSku;
            View.PurchaseBoostsTopOffView.gameObject.SetActive(purchaseBoostsTopOffSku != null);
        }

        private Sku GetPurchaseBoostsTopOffSku()
        {
            EventTopOffPurchaseInfo eventTopOffPurchaseInfo = PurchaseEventBoostsTopOffUtility.GetTopOffPurchaseInfo();
            return eventTopOffPurchaseInfo.Sku;
        }

        /// <summary>
        /// Looks up the configuration again by the context id and opens the inspection overlay for
        /// the reward card alone, with crafting hidden; nothing happens when no configuration
        /// matches.
        /// </summary>
        private void HandleRewardCardTapped()
        {
            EventConfiguration eventConfig = ScheduledEventsUtility.FindEventConfiguration(Context.EventId);
            if (eventConfig != null)
            {
                ShowCardInspectionOverlaySignal.Dispatch(new CardInspectionOverlayConfig
                {
                    ItemsToBeViewed = new List<InspectionItem>
                    {
                        new InspectionItem(eventConfig.Card)
                    },
                    ShowCrafting = false,
                });
            }
        }

        private void HandleInfoButtonTapped()
        {
            ShowScheduledEventInfoScreenSignal.Dispatch();
        }

        private void HandleDailyBattleButtonTapped()
        {
            ShowDailyBattleScreenSignal.Dispatch();
        }

        /// <summary>
        /// Ignored while the points animation runs. The listener is removed before the slide-out so
        /// repeated taps cannot start a second exit, and the screen is popped only after the
        /// slide-out finishes.
        /// </summary>
        private void HandleDismissRequested()
        {
            if (PlayingPointsAndRewardsAnimation) return;
            
            View.DismissRequestedSignal.RemoveListener(HandleDismissRequested);
            View.EntranceAnimation.SlideOutAnimFinishedSignal.AddOnce(HandleExitAnimFinished);
            View.EntranceAnimation.PlaySlideOut();
        }

        private void HandleExitAnimFinished()
        {
            ScreenLoader.PopScreenByName("ScheduledEventHub");
        }

        private void UpdateCurrentPoints()
        {
            if (EventConfig == null) return;
            CurrentEventPoints = ScheduledEventsUtility.GetEarnedEventPointsForEvent(EventConfig.EventId);
        }
        
        /// <summary>
        /// Compares earned points before and after an inventory change. For example, 40 before and
        /// 65 after gives a gain of 25 and starts the animation, while no gain or a drop only
        /// updates the baseline. The purchase offers are hidden here and reconfigured at the next
        /// reward collect.
        /// </summary>
        private void HandlePlayerInventoryUpdated()
        {
            int prePurchasePoints = CurrentEventPoints;
            UpdateCurrentPoints();
            
            int gainedPoints = CurrentEventPoints - prePurchasePoints;
            if(gainedPoints < 1) return;
            
            View.PurchasePointsView.gameObject.SetActive(false);
            View.PurchaseBoostsTopOffView.gameObject.SetActive(false);
            StartPointsAndRewardsAnimation(gainedPoints);
        }
        
        /// <summary>
        /// The flag is set before starting so dismissal is blocked immediately. The bar's process
        /// calls HandlePauseOnBarFull when the bar fills and FinishPointsAndRewardsAnimation at the
        /// end.
        /// </summary>
        private void StartPointsAndRewardsAnimation(int pointsGained)
        {
            PlayingPointsAndRewardsAnimation = true;

            ScheduledEventBarView.PointIncreaseAnimationProcess animProcess =
                View.ProgressBar.CreatePointAnimationProcess(pointsGained);

            animProcess.Start(HandlePauseOnBarFull, FinishPointsAndRewardsAnimation);
        }

        /// <summary>
        /// Plays the reward collect, then refreshes the bar and both offers against the new totals.
        /// A card of -1 skips the earned report and the new-card record. The paused bar process is
        /// resumed only from inside this collect callback.
        /// </summary>
        private void HandlePauseOnBarFull(ScheduledEventBarView.PointIncreaseAnimationProcess animationProcess, bool showNextCard)
        {
            View.RewardView.StartCollect(() =>
            {
                ConfigureProgressBar(EventConfig);
                ConfigurePurchasePointsView(EventConfig);
                ConfigurePurchaseBoostsTopOffView();
                if (EventConfig.Card != -1)
                {
                    ScheduledEventGameCurrencyEventReporter.ReportEventCardEarned(EventConfig.Card, 1);
                    EmitNewCardRecordForEventCard(EventConfig.Card);
                }
                animationProcess.Continue();
            }, showNextCard);
        }

		/// <summary>
		/// Counts the copies of the card in the local inventory. Exactly one copy means it was just
		/// gained for the first time: a count of 1 records it as previously unowned, while 3 does
		/// not.
		/// </summary>
		private void EmitNewCardRecordForEventCard(int eventCardId)
        {
            PlayerInventory playerInventory = PlayerInventoryHolder.GetLocalPlayerInventory();
            
			int newCardCount = PlayerInventoryUtility.GetCardInventoryCount(eventCardId, playerInventory.Cards);
			bool wasPreviouslyUnowned = newCardCount == 1;
			NewCardDataProvider.AddNewCardRecord(EventConfig.Card, wasPreviouslyUnowned, 1);
		}

        /// <summary>
        /// Clears the flag so dismissal works again.
        /// </summary>
        private void FinishPointsAndRewardsAnimation(ScheduledEventBarView.PointIncreaseAnimationProcess pointIncreaseAnimationProcess)
        {
            PlayingPointsAndRewardsAnimation = false;
        }
    }
}
