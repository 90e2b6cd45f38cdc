/*
 * Drives the deck-editing screen on top of the shared card screen base. SetConfig points the deck
 * data provider and the deck saver at the configured deck. SetDeckEditorView then wires view
 * events and builds the header from CardCounts, so it must run after SetConfig, because it reads
 * DeckEditorConfig and the saver's deck name. Card taps become moves between the Owned and Deck
 * locations: each move is checked with CanMoveCard, applied to CardCounts, mirrored in the card
 * views and followed by sound, animation and a deck header refresh. Leaving goes through the back
 * button, which saves a valid deck, deletes an empty deck that started empty, or otherwise shows a
 * confirmation screen offering stay, save and leave, or autobuild.
 */
using System;
using System.Collections.Generic;
using BravoNor.Application;
using BravoNor.CardInspection;
using BravoNor.Core;
using BravoNor.Core.Data;
using BravoNor.Core.DeckEditor;
using BravoNor.Core.Services;
using BravoNor.Core.Utilities;
using BravoNor.DeckEditor;
using BravoNor.DeckEditor.Selector;
using BravoNor.Engine;
using BravoNor.Engine.Data;
using BravoNor.Engine.Components;
using BravoNor.Game;
using BravoNor.HeroSelect;
using BravoNor.Inventory;
using BravoNor.UI;
using UnityEngine;


namespace BravoNor.DeckEditor
{
    public class DeckEditorController : CardScreenBaseController
    {
        /// <summary>
        /// Localization key for the card count label on the confirmation screen;
        /// ShowConfirmationScreen translates it.
        /// </summary>
        private const string DECK_EDITOR_CURRENT_COUNT_LOCKEY = "DECK_EDITOR_CURRENT_COUNT";
        /// <summary>
        /// Format for the new-copies marker, e.g. 3 new copies shows "+3"; brand new cards get no
        /// text instead (see GetNewMarkerTextOverride).
        /// </summary>
        public const string NEW_MARKER_FORMAT_STRING = "+{0}";

        /// <summary>
        /// Seconds after each deck change during which taps on the Finish For Me button are
        /// ignored; see ResetFinishForMeTimer and HandleFinishForMeTapped.
        /// </summary>
        private const float FINISH_FOR_ME_ENABLE_DELAY = 0.5f;

        [Inject]
        public HeroDataService HeroDataService { get; set; }

        [Inject]
        public ShowCardInspectionOverlaySignal ShowCardInspectionOverlaySignal { private get; set; }

        [Inject]
        public SoundManagerInterface SoundManagerInterface { private get; set; }

        [Inject]
        public ShowSuperpowerStackScreenSignal ShowSuperpowerStackScreenSignal { private get; set; }

        [Inject]
        public DeckEditorDeckValidator DeckValidator { get; set; }

        [Inject]
        public AutoDeckBuilder AutoDeckBuilder { get; set; }

        [Inject]
        public ChannelLogger ChannelLogger { get; set; }

        [Inject]
        public ShowCardColorDescriptionSignal ShowCardColorDescriptionSignal { private get; set; }

        [Inject]
        public PlayerInventoryHolder PlayerInventoryHolder { get; set; }

        [Inject]
        public DeckSelectedSignal DeckSelectedSignal { private get; set; }

        [Inject]
        public NewCardDataProvider NewCardDataProvider { private get; set; }

        [Inject]
        public NewCardDataForDeckProvider NewCardDataForDeckProvider { private get; set; }

        [Inject]
        public PlayerDeckDeckEditorDataProvider PlayerDeckDeckEditorDataProvider { get; set; }

        [Inject]
        public DefaultDeckEditorDeckSaver DefaultDeckEditorDeckSaver { get; set; }

        [Inject]
        public CopernicusDeckEditorMetricsTracker DeckMetricsTracker { private get; set; }

        [Inject]
        public CopernicusDeckEditorMetricsSender DeckMetricsSender { get; set; }

        [Inject]
        public NativePlatformBridge NativePlatformBridge { get; set; }

        /// <summary>
        /// Assigned in SetDeckEditorView by casting the passed view; DeckAndCollectionView below is
        /// a cast of this view's CardScreenPanelManager, so both stay null until then.
        /// </summary>
        public DeckEditorView DeckEditorView;
        protected DeckEditorConfig DeckEditorConfig;
        protected DeckAndCollectionView DeckAndCollectionView;

        // Track whether or not we started out editing an empty deck so that
        // if the player makes no changes we don't confirm exit or save the empty deck
        private bool DeckStartedEmpty;

        /// <summary>
        /// Per-deck new-card counts, fetched in SetDeckEditorView and refetched after inventory
        /// changes; used for new markers and Owned sorting when editing an existing deck.
        /// </summary>
        private NewCardDataForDeck DeckNewCardData;

        // If the user edits the deck name before saving, it should appear that way after saving
        private string CurrentDeckName;

        /// <summary>
        /// Realtime timestamp, not scaled game time, before which Finish For Me taps are ignored.
        /// </summary>
        private float EarliestTimeToAllowFinishForMe;

        /// <summary>
        /// Casts the config, which throws if it is not a DeckEditorConfig, and pushes the same deck
        /// id into both the data provider and the saver, so loading and saving target one deck.
        /// </summary>
        public override void SetConfig(CardScreenConfig config) {
            base.SetConfig(config);
            DeckEditorConfig = (DeckEditorConfig)config;
            PlayerDeckDeckEditorDataProvider.DeckId = DeckEditorConfig.DeckId;
            GetDeckEditorDeckSaver().SetDeckId(DeckEditorConfig.DeckId);
        }

        public override void SetDeckEditorView(CardScreenView view, DeckEditorInstantiatingView owningView) {
            base.SetDeckEditorView(view, owningView);

            DeckEditorView = (DeckEditorView)view;
            DeckAndCollectionView = (DeckAndCollectionView) DeckEditorView.CardScreenPanelManager;

            DeckEditorView.DeckHeaderPanelView.OnHeroColorTappedSignal.AddListener(HandleHeroColorTapped);
            DeckEditorView.DeckHeaderPanelView.HeroSelectedPanel.OnHeroTapped.AddListener(HandleHeroTapped);
            DeckAndCollectionView.FinishForMeButton.onClick.AddListener(HandleFinishForMeTapped);
            DeckEditorInstantiatingView.OnAutobuildButtonPressed.AddListener(OnConfirmationAutobuildButtonPressed);
            DeckEditorInstantiatingView.OnSaveAndLeaveButtonPressed.AddListener(OnConfirmationSaveAndLeaveButtonPressed);
            DeckEditorInstantiatingView.OnStayButtonPressed.AddListener(OnConfirmationStayButtonPressed);
            DeckEditorView.DeckHeaderPanelView.HeroSelectedPanel.OnSuperpowerCardTapped.AddListener(OnPowerStackInspected);
            DeckEditorView.OnNewDeckNameEntered.AddListener(OnNewDeckNameEntered);
	        DeckEditorView.OnDeckNameClicked.AddListener(OnDeckNameClicked);

            // The unowned header shows the number of distinct card types (GetCardTypeCount), not
            // the number of copies.
            DeckEditorView.CardScreenPanelManager.SetHeaderCardCount(CardLocation.Unowned, CardCounts.GetCardTypeCount(CardLocation.Unowned).ToString());

            // DeckStartedEmpty is only set here, so later moves never change it; it decides
            // delete-on-exit in OnBackButtonPressed and the result of IsEditingExistingDeck.
            if (CardCounts.GetCardCount(CardLocation.Deck) == 0) {
                DeckStartedEmpty = true;
            }

            DeckNewCardData = NewCardDataForDeckProvider.GetNewCardDataForDeck(GetDeckId());
            // The saver's stored name seeds CurrentDeckName, which renames update and saves use.
            CurrentDeckName = GetDeckEditorDeckSaver().GetDeckName();
            SetupViewForHeroAndDeck(DeckEditorConfig.HeroId, CurrentDeckName);
        }

        protected override CardScreenDataProvider GetCardScreenDataProvider() {
            return PlayerDeckDeckEditorDataProvider;
        }

        /// <summary>
        /// Virtual so a subclass can supply another saver; every save, delete and deck-name read in
        /// this class goes through it.
        /// </summary>
        protected virtual DeckEditorDeckSaver GetDeckEditorDeckSaver() {
            return DefaultDeckEditorDeckSaver;
        }

        /// <summary>
        /// The "as" cast gives null if an override of GetCardScreenDataProvider returns another
        /// type; RebuildCardsAfterInventoryChange checks for that null.
        /// </summary>
        private PlayerDeckDeckEditorDataProvider GetPlayerDeckDeckEditorDataProvider() {
            return GetCardScreenDataProvider() as PlayerDeckDeckEditorDataProvider;
        }

        private string GetDeckId() {
            return DeckEditorConfig.DeckId;
        }



        private void HandleHeroColorTapped(CardColor cardColor) {
            ShowCardColorDescriptionSignal.Dispatch(cardColor);
        }

        private void OnPowerStackInspected() {
            // HeroConfig supplies the hero's full superpower list and faction; only the order is
            // changed below.
            HeroConfig heroData = HeroDataService.GetHero(DeckEditorConfig.HeroId);

            List<int> superpowers = heroData.SuperpowerCardIds;

            // Reorder superpowers so the current selection bubbles to the front of the stack
            List<int> sortedSuperpowers = new List<int>();
            // Works on a copy, so the swap below leaves the hero config's own list untouched.
            sortedSuperpowers.AddRange(superpowers);
            int primaryPowerCardId = GetPrimarySuperpowerCardId();
            // Only one swap happens, not a full sort: with superpowers [7, 12, 30] and primary 30,
            // index 0 and 2 swap to give [30, 12, 7]; if the primary is -1 or absent, the order is
            // unchanged.
            for (int i = 0; i < sortedSuperpowers.Count; i++) {
                if (sortedSuperpowers[i] == primaryPowerCardId) {
                    int swapID = sortedSuperpowers[0];
                    sortedSuperpowers[0] = sortedSuperpowers[i];
                    sortedSuperpowers[i] = swapID;
                    break;
                }
            }

            List<Sprite> superpowerSprites = new List<Sprite>();
            // Sprites are built in the same order as the ids, so index i of both lists refers to
            // the same card.
            for (int i = 0; i < sortedSuperpowers.Count; i++) {
                superpowerSprites.Add(CardSpriteCache.GetSprite(sortedSuperpowers[i]));
            }

            SuperpowerStackViewData stackData = new SuperpowerStackViewData {
                CardIds = sortedSuperpowers,
                Sprites = superpowerSprites,
                Faction = heroData.Faction
            };

            ShowSuperpowerStackScreenSignal.Dispatch(stackData);
        }

        /// <summary>
        /// Calls OnDeckContentsChanged so the count header, empty-deck message and Finish For Me
        /// button start in step with the loaded deck.
        /// </summary>
        private void SetupViewForHeroAndDeck(string heroId, string deckName) {
            HeroConfig hero = HeroDataService.GetHero(heroId);
            DeckEditorView.CardScreenPanelManager.SetFaction(hero.Faction);
            // The sound event name is built from the hero id.
            SoundManagerInterface.GenericSoundEvent("Meta_SetHeroPlayer_" + heroId);
            DeckEditorView.DeckHeaderDeckInfoBarView.SetDeckName(deckName);
            OnDeckContentsChanged();
            DeckEditorView.DeckNameInputView.SetInputText(deckName);
        }

        protected override void OnAllCardSpritesLoaded() {
            base.OnAllCardSpritesLoaded();
            int primaryPowerCardId = GetPrimarySuperpowerCardId();
            // A sprite is passed only when a primary superpower exists; GetPrimarySuperpowerCardId
            // returns -1 otherwise and the view gets null.
            DeckEditorView.SetupForHeroSelectedMode(DeckEditorConfig.HeroId, primaryPowerCardId >= 0 ? CardSpriteCache.GetSprite(primaryPowerCardId) : null);
        }

        /// <summary>
        /// Validates the current counts against a 40-card target and the local inventory, then
        /// picks one of three exits.
        /// </summary>
        protected override void OnBackButtonPressed() {
            DeckData deckData = CardCounts.ToDeckData();

            FactionType faction = HeroDataService.GetHero(DeckEditorConfig.HeroId).Faction;
            DeckEditorDeckValidator.DeckValidity deckValidity = DeckValidator.GetValidityOfDeck(faction,
                                                                                                DeckEditorConfig.HeroId,
                                                                                                deckData,
                                                                                                40,
                                                                                                PlayerInventoryHolder.GetLocalPlayerInventory());

            if (deckValidity == DeckEditorDeckValidator.DeckValidity.Valid) {
                // Saves before dispatching the selection, so the selected deck id refers to the
                // saved contents.
                SaveOverExistingDeck(deckData.MainDeckCardIds);
                DeckSelectedSignal.Dispatch(DeckEditorConfig.DeckId);
                DeckMetricsTracker.TrackDeckEditStatus(DeckEditUsageStatus.Finished);
                LeaveDeckEditor();
            }
            else if (deckValidity == DeckEditorDeckValidator.DeckValidity.DeckIsEmpty && DeckStartedEmpty) {
                GetDeckEditorDeckSaver().DeleteDeck();
                DeckMetricsTracker.TrackDeckEditStatus(DeckEditUsageStatus.EmptyDeck);
                LeaveDeckEditor();
            }
            else {
                // Toggles: pressing back while the confirmation screen is visible hides it.
                bool screenShowing = DeckEditorInstantiatingView.IsConfirmationScreenShowing();
                ShowConfirmationScreen(!screenShowing);
            }
        }

        private void OnConfirmationStayButtonPressed() {
            ShowConfirmationScreen(false);
        }

        /// <summary>
        /// Saves the current contents without validation, so an incomplete deck can be kept;
        /// tracked as FinishLater.
        /// </summary>
        private void OnConfirmationSaveAndLeaveButtonPressed() {
            DeckData deckData = CardCounts.ToDeckData();
            SaveOverExistingDeck(deckData.MainDeckCardIds);
            DeckMetricsTracker.TrackDeckEditStatus(DeckEditUsageStatus.FinishLater);
            LeaveDeckEditor();
        }

        private void OnConfirmationAutobuildButtonPressed() {
            // An invalid default theme is only logged; the same theme is still passed to the
            // builder, and the message says the builder falls back to a random theme.
            if (!AutoDeckBuilder.IsValidTheme(DeckEditorConfig.HeroId, DeckEditorInstantiatingView.DefaultAutoDeckbuilderTheme)) {
                ChannelLogger.LogError("DECK_EDITOR",
                                       "Default Autobuild theme '" + DeckEditorInstantiatingView.DefaultAutoDeckbuilderTheme + "' does not exist! Falling back to using a random theme.");
            }

            DeckData deckData = CardCounts.ToDeckData();

            // The current contents are passed in along with the hero and theme.
            AutoDeckBuilderResults results = AutoDeckBuilder.BuildDeckForHero(DeckEditorConfig.HeroId, DeckEditorInstantiatingView.DefaultAutoDeckbuilderTheme, deckData, true);
            SaveOverExistingDeck(results.DeckData.MainDeckCardIds);

            // After saving, the counts are rebuilt from the data provider rather than from the
            // builder results, then the sprites for every card type are loaded blocking before the
            // views are cleared and recreated.
            CardCounts.BuildFromDeckDataProvider(GetCardScreenDataProvider());
            CardSpriteCache.LoadSpritesBlocking(CardCounts.GetAllCardTypes());
            ClearAllCardViews();
            AddAllCardsToView();
            OnDeckContentsChanged();
            DeckEditorView.DeckHeaderDeckInfoBarView.PlayAdd();
            // Also runs when reached from Finish For Me, where no confirmation screen is showing;
            // hiding it also restores the HUD buttons.
            ShowConfirmationScreen(false);
            DeckMetricsTracker.TrackDeckEditStatus(DeckEditUsageStatus.FinishForMe);
        }

        private void LeaveDeckEditor() {
            // For an existing deck only the per-deck new-card data is cleared; for a new deck
            // every card type in Deck and Owned is marked seen in the global "deckeditor" records.
            if (IsEditingExistingDeck()) {
                NewCardDataForDeckProvider.ClearNewCardDataForDeck(GetDeckId());
            }
            else {
                // If these were new cards the player just added to their deck, mark them
                // as seen when they leave the editor.
                MarkAllVisibleCardsAsSeen(CardLocation.Deck);
                MarkAllVisibleCardsAsSeen(CardLocation.Owned);
                // MarkAllVisibleCardsAsSeen already persists when it cleared anything; this call
                // also persists when both locations were empty.
                NewCardDataProvider.PersistChanges();
            }

            // Metrics are sent before the screen is popped.
            DeckMetricsSender.SendMetrics(GetDeckId());

            ScreenLoader.PopScreenByName("DeckEditor");
        }

        /// <summary>
        /// Clears the "deckeditor" new-card record for each card type CardCounts holds in the
        /// location, and persists only when at least one record was cleared.
        /// </summary>
        private void MarkAllVisibleCardsAsSeen(CardLocation location) {
            HashSet<int> visibleCards = CardCounts.GetCardTypes(location);
            foreach (int cardId in visibleCards) {
                NewCardDataProvider.ClearNewCardRecord("deckeditor", cardId);
            }

            if (visibleCards.Count > 0) {
                NewCardDataProvider.PersistChanges();
            }
        }

        private void HandleHeroTapped() {
            // Opens the inspection overlay on the current hero alone, with purchasing, crafting,
            // unowned-hero locking and wrap-around all off.
            CardInspectionOverlayConfig inspectionConfig = new CardInspectionOverlayConfig {
                                                                                               ItemsToBeViewed = new List<InspectionItem> { new InspectionItem(DeckEditorConfig.HeroId) },
                                                                                               LockUnownedHeroes = false,
                                                                                               AllowHeroPurchase = false,
                                                                                               ShowCrafting = false,
                                                                                               Wrapping = false,
                                                                                           };
            ShowCardInspectionOverlaySignal.Dispatch(inspectionConfig);
        }

        protected override void HandleCardTapped(FancyPanelItemHandle cardHandle) {
            // On Windows, releasing the right mouse button is a shortcut: a card in Deck is
            // removed and any other card is added, skipping the base tap handling.
            if (DefinesReader.IsWindows(true) &&
                Input.GetMouseButtonUp(1))
            {
                GenericSoundSignal.Dispatch(GenericSoundData.GetInstance(CardScreenView.CardTappedAudioEvent));
                RefreshCardViewConfigAfterCountChange(cardHandle);
                bool isCardInDeck = CardViews.GetLocation(cardHandle) == CardLocation.Deck;
                HandleCardButtonTapped(cardHandle,
                                       isCardInDeck ? CollectionCardButtonUnderlayView.ButtonStyleType.Remove : CollectionCardButtonUnderlayView.ButtonStyleType.Add);
            }
            else {
                base.HandleCardTapped(cardHandle);
            }
        }

        protected override void HandleCardLongPress(FancyPanelItemHandle cardHandle) {
            base.HandleCardLongPress(cardHandle);
            // Runs the base long-press handling first, then opens the info overlay for the card.
            HandleCardButtonTapped(cardHandle, CollectionCardButtonUnderlayView.ButtonStyleType.Info);
        }

        protected override void HandleCardButtonTapped(FancyPanelItemHandle cardHandle, CollectionCardButtonUnderlayView.ButtonStyleType buttonType) {
            int cardId = CardViews.GetCardId(cardHandle);

            // CantAdd and CantRemove still attempt the move, so TryMoveCard re-checks it and plays
            // the matching failure feedback; any unknown style throws.
            switch (buttonType) {
                case CollectionCardButtonUnderlayView.ButtonStyleType.Add:
                case CollectionCardButtonUnderlayView.ButtonStyleType.CantAdd: {
                    TryMoveCard(cardId, CardLocation.Owned, CardLocation.Deck);
                    break;
                }

                case CollectionCardButtonUnderlayView.ButtonStyleType.Remove:
                case CollectionCardButtonUnderlayView.ButtonStyleType.CantRemove: {
                    TryMoveCard(cardId, CardLocation.Deck, CardLocation.Owned);
                    break;
                }

                case CollectionCardButtonUnderlayView.ButtonStyleType.Info: {
                    GenericSoundSignal.Dispatch(GenericSoundData.GetInstance(DeckEditorView.InfoTappedAudioEvent));
                    ShowCardInspectionOverlaySignal.Dispatch(GetCardInspectionConfig(cardHandle));
                    break;
                }

                default: {
                    throw new ArgumentOutOfRangeException();
                }
            }
        }

        private void TryMoveCard(int cardId, CardLocation sourceLocation, CardLocation targetLocation) {
            // CanMoveCard decides the outcome before anything changes; only Success alters the
            // counts.
            MoveCardFailureReason moveResult = CanMoveCard(cardId, sourceLocation, targetLocation);

            switch (moveResult) {
                case MoveCardFailureReason.Success: {
                    MoveCard(cardId, sourceLocation, targetLocation);

                    // Send correct gameplay event for add
                    int newCardCountInTarget = CardCounts.GetCardCount(cardId, CardLocation.Deck);
                    GenericSoundSignal.Dispatch(GenericSoundData.GetInstance(DeckEditorView.GetAudioEventForMove(targetLocation, newCardCountInTarget)));
                    break;
                }

                case MoveCardFailureReason.NotEnoughInSource: {
                    GenericSoundSignal.Dispatch(GenericSoundData.GetInstance(DeckEditorView.AddFailedOutOfCardsAudioEvent));
                    break;
                }

                case MoveCardFailureReason.TooManyInTarget: {
                    // For a full stack, the existing copy in the target is scrolled to and its
                    // counter pinged; if it has no view or frame, only the sound plays.
                    FancyPanelItemHandle existingCopyInTarget = CardViews.FindHandleForCardIdInLocation(cardId, targetLocation);
                    if (existingCopyInTarget != null) {
                        DeckEditorView.CardScreenPanelManager.FocusOnCard(existingCopyInTarget, false);
                        CardGroupView cardGroupView = DeckEditorView.CardScreenPanelManager.GetCardGroupView(existingCopyInTarget);
                        CollectionCardFrameView frameView = cardGroupView.GetCardFrameView(existingCopyInTarget);
                        if (frameView != null) {
                            frameView.PingCounter();
                        }
                    }

                    GenericSoundSignal.Dispatch(GenericSoundData.GetInstance(DeckEditorView.AddFailedTooManyInStackAudioEvent));
                    break;
                }

                case MoveCardFailureReason.TooManyInTargetCollection: {
                    // The whole deck is full, so the deck header plays its too-many feedback
                    // instead of a single card.
                    DeckEditorView.DeckHeaderDeckInfoBarView.PlayTooMany();
                    GenericSoundSignal.Dispatch(GenericSoundData.GetInstance(DeckEditorView.AddFailedTooManyInDeckAudioEvent));
                    break;
                }

                default: {
                    throw new ArgumentOutOfRangeException();
                }
            }
        }

        private void MoveCard(int cardId, CardLocation sourceLocation, CardLocation targetLocation) {
            // The source card must be captured before the counts change, because
            // RemoveCardViewForMove may destroy its view once the count reaches zero.
            DeckEditorFlyingCardStarter flyingCardStarter = new DeckEditorFlyingCardStarter(DeckEditorView, CollectionCardFrameViewPool);
            bool canAnimate = false;

            if (DeckEditorView.DoCardFlyingAnim) {
                FancyPanelItemHandle sourceCardHandle = CardViews.FindHandleForCardIdInLocation(cardId, sourceLocation);
                canAnimate = flyingCardStarter.CaptureSourceCard(sourceCardHandle);
            }

            // Counts change before the views, so the view refreshes and removals below read the
            // new counts.
            CardCounts.RemoveCard(cardId, sourceLocation);
            CardCounts.AddCard(cardId, targetLocation);

            RemoveCardViewForMove(cardId, sourceLocation);
            AddCardViewForMove(cardId, targetLocation);
            // Metrics record deck-side adds and removals only; Owned-to-Owned moves record
            // nothing.
            TrackCardMoveMetrics(cardId, sourceLocation, targetLocation);

            if (DeckEditorView.DoCardFlyingAnim && canAnimate) {
                // If we hit the minimum, we're going to be destroying the destination card view.
                // If we still have one left, start the flying card now.
                FancyPanelItemHandle destinationHandle = CardViews.FindHandleForCardIdInLocation(cardId, targetLocation);
                // The destination handle is null when the card has no view in the target, e.g.
                // because AddCardViewForMove skipped it as outside the filter.
                if (destinationHandle != null) {
                    CardGroupView cardGroupView = DeckEditorView.CardScreenPanelManager.GetCardGroupView(destinationHandle);
                    // Forces the destination visible and finalizes the layout so its position is
                    // settled before the flight target is captured.
                    cardGroupView.FancyPanel.SetForceVisible(destinationHandle, true);
                    cardGroupView.FancyPanel.FinalizeLayout();
                    canAnimate = flyingCardStarter.CaptureTargetCard(destinationHandle);
                    if (canAnimate) {
                        flyingCardStarter.StartFlight(DeckEditorView.CardFlyingTime, DeckEditorView.CardFlyingFadeOutTime, DeckEditorView.CardFlyingTweenType);
                    }
                }
                else {
                    // Fallback target is the bottom centre of the canvas: with a 1080x1920 canvas
                    // it is (540, -1720); the flight time is also used as the fade-out time here.
                    Canvas canvas = DeckEditorView.GetComponentInParent<Canvas>();
                    Vector2 size = ((RectTransform)canvas.gameObject.transform).sizeDelta;
                    Vector2 targetLocationAtBottomOfScreen = new Vector2(size.x / 2.0f, -(size.y - 200.0f));
                    flyingCardStarter.CaptureArbitraryLocation(targetLocationAtBottomOfScreen);
                    flyingCardStarter.StartFlight(DeckEditorView.CardFlyingTime, DeckEditorView.CardFlyingTime, DeckEditorView.CardFlyingTweenType);
                }
            }

            // Only moves that touch Deck refresh the deck header and restart the Finish For Me
            // timer.
            if (sourceLocation == CardLocation.Deck || targetLocation == CardLocation.Deck) {
                OnDeckContentsChanged();
            }
        }

        private void TrackCardMoveMetrics(int cardId, CardLocation sourceLocation, CardLocation targetLocation) {
            if (sourceLocation == CardLocation.Deck) {
                DeckMetricsTracker.TrackCardRemoved(cardId);
            }

            if (targetLocation == CardLocation.Deck) {
                DeckMetricsTracker.TrackCardAdded(cardId);
            }
        }

        /// <summary>
        /// Removes the view only when the group disallows zero counts and this was the last copy;
        /// otherwise the view is refreshed to show the new count.
        /// </summary>
        private void RemoveCardViewForMove(int cardId, CardLocation location) {
            CardScreenView.DeckEditorGroupConfig groupConfig = DeckEditorView.GetGroupConfig(location);
            FancyPanelItemHandle cardHandle = CardViews.FindHandleForCardIdInLocation(cardId, location);

            // Give the deck editor view a chance to react
            OnCardRemovedForMove(cardHandle, location);

            if (!groupConfig.AllowZeroCards && CardCounts.GetCardCount(cardId, location) == 0) {
                RemoveCardView(cardHandle);
            }
            else {
                RefreshCardViewConfigAfterCountChange(cardHandle);
            }
        }

        private void AddCardViewForMove(int cardId, CardLocation location) {
            FancyPanelItemHandle cardHandle = CardViews.FindHandleForCardIdInLocation(cardId, location);

            // No handle means the card had no view in this location; one is created only if the
            // card passes the group's filter, otherwise the move has no visible view.
            if (cardHandle == null) {
                // If this card was brand new there's no card view yet - create one
                if (IsCardWithinFilterForGroup(cardId, location)) {
                    cardHandle = AddNewCardViewToLocation(cardId, location);

                    // Only the first group view of the location is re-sorted, using the location's
                    // sorter, so the new card lands in order.
                    CardGroupView cardGroupView = DeckEditorView.CardScreenPanelManager.GetCardGroupViews(location)[0];
                    IComparer<int> sorter = GetCardSorterForLocation(location);
                    cardGroupView.Sort(sorter);
                    OnCardAddedForMove(cardHandle, true, location);
                }
            }
            else {
                RefreshCardViewConfigAfterCountChange(cardHandle);
                OnCardAddedForMove(cardHandle, false, location);
            }
        }

        /// <summary>
        /// For Owned, cards with at least one relevant new copy for this deck sort first by
        /// NewCardSortOrder, and the rest keep the base order; other locations use the base sorter
        /// unchanged.
        /// </summary>
        protected override IComparer<int> GetCardSorterForLocation(CardLocation location) {
            IComparer<int> baseSorter = base.GetCardSorterForLocation(location);
            if (location == CardLocation.Owned) {
                HashSet<int> newCardIds = new HashSet<int>();
                foreach (KeyValuePair<int, NewCardDataForDeck.NewCardDataForDeckEntry> filterEntry in DeckNewCardData.CardIdsToRelevantNewCopies) {
                    if (filterEntry.Value.RelevantNewCopies > 0) {
                        newCardIds.Add(filterEntry.Key);
                    }
                }

                DeckEditorCardSorter newCardSorter = new DeckEditorCardSorter(CardDataProvider, LocalizationMapper, DeckEditorView.NewCardSortOrder);

                return new SplitNewAndOldDeckEditorCardSorter(newCardSorter, baseSorter, newCardIds);
            }

            return baseSorter;
        }

        /// <summary>
        /// A new deck uses the global "deckeditor" records; an existing deck counts only copies
        /// recorded as relevant to this deck.
        /// </summary>
        protected override bool IsNewCard(int cardId, CardLocation cardLocation) {
            if (!IsEditingExistingDeck()) {
                NewCardData newCardInfo = NewCardDataProvider.GetNewCardInfo("deckeditor", cardId);
                return newCardInfo.NewCopies > 0;
            }
            else {
                return DeckNewCardData.CardIdsToRelevantNewCopies.ContainsKey(cardId) && DeckNewCardData.CardIdsToRelevantNewCopies[cardId].RelevantNewCopies > 0;
            }
        }

        protected override string GetNewMarkerTextOverride(int cardId, CardLocation cardLocation) {
            if (!IsEditingExistingDeck()) {
                NewCardData newCardInfo = NewCardDataProvider.GetNewCardInfo("deckeditor", cardId);
                // Brand new cards show no count text; e.g. a card that is not brand new with 2 new
                // copies shows "+2".
                return newCardInfo.IsBrandNew ? string.Empty : string.Format(NEW_MARKER_FORMAT_STRING, newCardInfo.NewCopies);
            }
            else if (!DeckNewCardData.CardIdsToRelevantNewCopies.ContainsKey(cardId)) {
                return string.Empty;
            }
            else {
                NewCardDataForDeck.NewCardDataForDeckEntry newCardInfo = DeckNewCardData.CardIdsToRelevantNewCopies[cardId];
                return newCardInfo.IsBrandNew ? string.Empty : string.Format(NEW_MARKER_FORMAT_STRING, newCardInfo.RelevantNewCopies);
            }
        }

        private bool IsEditingExistingDeck() {
            // A deck that started empty counts as new even if it has an id, so it uses the global
            // new-card records.
            return !DeckStartedEmpty && !string.IsNullOrEmpty(GetDeckId());
        }

        private void OnCardRemovedForMove(FancyPanelItemHandle cardHandle, CardLocation location) {
            if (location == CardLocation.Deck) {
                DeckEditorView.DeckHeaderDeckInfoBarView.PlayRemove();
            }
        }

        private void OnCardAddedForMove(FancyPanelItemHandle cardHandle, bool isFirstCopyAdded, CardLocation location) {
            CardGroupView cardGroupView = DeckEditorView.CardScreenPanelManager.GetCardGroupView(cardHandle);
            CollectionCardFrameView cardFrameView = cardGroupView.GetCardFrameView(cardHandle);

            if (cardFrameView != null) {
                if (isFirstCopyAdded) {
                    cardFrameView.AnimGrowIn();
                }
                else {
                    cardFrameView.AnimLittleBounce();
                }
            }

            DeckEditorView.CardScreenPanelManager.FocusOnCard(cardHandle, false);

            if (location == CardLocation.Deck) {
                DeckEditorView.DeckHeaderDeckInfoBarView.PlayAdd();
            }
        }

        /// <summary>
        /// The current counts are sanitized against the new inventory and set as a temporary
        /// override, so the base rebuild uses these edited contents; the override is cleared
        /// afterwards so later reads return to the provider's normal source.
        /// </summary>
        protected override void RebuildCardsAfterInventoryChange() {
            DeckData deckData = CardCounts.ToDeckData();
            List<int> sanitizedDeckData = DeckValidator.SanitizeDeckList(DeckEditorConfig.HeroId, deckData, PlayerInventoryHolder.GetLocalPlayerInventory());
            PlayerDeckDeckEditorDataProvider dataProvider = GetPlayerDeckDeckEditorDataProvider();
            if (dataProvider != null) {
                dataProvider.SetDeckContentsOverride(sanitizedDeckData);
            }
            // Refetched because the inventory change may alter which copies are new for this deck.
            DeckNewCardData = NewCardDataForDeckProvider.GetNewCardDataForDeck(GetDeckId());

            base.RebuildCardsAfterInventoryChange();

            if (dataProvider != null) {
                dataProvider.SetDeckContentsOverride(null);
            }

            OnDeckContentsChanged();
            DeckEditorView.CardScreenPanelManager.SetHeaderCardCount(CardLocation.Unowned, CardCounts.GetCardTypeCount(CardLocation.Unowned).ToString());
        }

        /// <summary>
        /// Deck size is fixed at 40 here; Finish For Me shows whenever the count is not exactly 40,
        /// and every change restarts its tap delay.
        /// </summary>
        protected virtual void OnDeckContentsChanged() {
            DeckEditorView.DeckHeaderDeckInfoBarView.SetDeckCardCount(CardCounts.GetCardCount(CardLocation.Deck), 40);
            DeckAndCollectionView.SetEmptyDeckHeaderMessageVisible(CardCounts.GetCardCount(CardLocation.Deck) == 0);
            DeckAndCollectionView.SetFinishForMeButtonVisible(CardCounts.GetCardCount(CardLocation.Deck) != 40);
            ResetFinishForMeTimer();
        }

        private void ResetFinishForMeTimer() {
            EarliestTimeToAllowFinishForMe = Time.realtimeSinceStartup + FINISH_FOR_ME_ENABLE_DELAY;
        }

        private void HandleFinishForMeTapped() {
            // A deck change at t = 10.0 s ignores taps until t = 10.5 s.
            if (Time.realtimeSinceStartup >= EarliestTimeToAllowFinishForMe) {
                OnConfirmationAutobuildButtonPressed();
            }
        }

        private void OnDeckNameClicked()
        {
            NativePlatformBridge.LaunchVirtualKeyboard();
            DeckEditorView.DeckNameInputView.FocusOnInputField();
        }

        private void OnNewDeckNameEntered(string newDeckName) {
            NativePlatformBridge.HideVirtualKeyboard();
            // The name is trimmed; an empty or whitespace-only name is rejected, and the input
            // field is reset to the last accepted name.
            newDeckName = newDeckName.Trim();
            if (!string.IsNullOrEmpty(newDeckName)) {
                DeckEditorView.DeckHeaderDeckInfoBarView.SetDeckName(newDeckName);
                CurrentDeckName = newDeckName;
            }
            DeckEditorView.DeckNameInputView.SetInputText(CurrentDeckName);
        }

        /// <summary>
        /// Returns the first card in the Superpower location whose card data marks it primary, or
        /// -1 if none does; with several primaries, the dictionary's key order decides.
        /// </summary>
        private int GetPrimarySuperpowerCardId() {
            // We don't modify this sub-deck, it's to figure out the key of the superpower card to highlight
            // If we don't have one (ie. if we're still at our sub-deck's default) - the HeroSelectedPanel will pick one.
            Dictionary<int, int>.KeyCollection superpowerCardIds = CardCounts.GetCardCounts(CardLocation.Superpower).Keys;

            foreach (int superpowerCardId in superpowerCardIds) {
                CardData superpowerData = CardDataProvider.GetCardData(superpowerCardId);
                if (superpowerData.IsPrimaryPower) {
                    return superpowerCardId;
                }
            }

            return -1;
        }

        private void SaveOverExistingDeck(IEnumerable<int> cards) {
            // Saves under CurrentDeckName, so a rename made during the session is kept.
            GetDeckEditorDeckSaver().SaveOverDeck(CurrentDeckName, cards);
        }

        private void ShowConfirmationScreen(bool show) {
            DeckEditorInstantiatingView.ShowConfirmationScreen(show);
            // The HUD buttons are hidden while the confirmation shows, and otherwise shown only if
            // the config does not hide them.
            DeckEditorInstantiatingView.ShowHudButtons(!show && !CardScreenConfig.HideHudButtons);
            if (show) {
                string text = LocalizationMapper.TranslateString(DECK_EDITOR_CURRENT_COUNT_LOCKEY);
                DeckEditorInstantiatingView.SetConfirmationScreenCardCountText(text, CardCounts.GetCardCount(CardLocation.Deck), 40);
            }
        }
    }
}
