/*
 * Drives a card screen that shows cards in Deck, Owned and Unowned locations. SetConfig must run
 * before SetDeckEditorView, which reads CardScreenConfig, adds view listeners and builds
 * CardCounts from the subclass's data provider. PerformAdditionalResourceLoadsAndSignalWhenDone
 * then loads sprites for every counted card, fills and sorts each location, and dispatches the
 * supplied signal; views must not be built before that because each view config reads its sprite
 * from the cache. Afterwards, filter text changes rebuild only the locations that filter, and
 * inventory changes are diffed against CardCounts and applied card by card, waiting for focus if
 * the screen has none.
 */
using System;
using System.Collections.Generic;
using BravoNor.CardInspection;
using BravoNor.CollectionScreen;
using BravoNor.Common;
using BravoNor.Core.Utilities;
using BravoNor.Game;
using BravoNor.Inventory;
using BravoNor.LocalDataStore;
using BravoNor.Store;
using BravoNor.UI;
using BravoNor.Utilities;
using strange.extensions.signal.impl;
using UnityEngine;

namespace BravoNor.DeckEditor
{
    public abstract class CardScreenBaseController : CardScreenController
    {
        protected CardScreenView CardScreenView;
        public CardScreenConfig CardScreenConfig;
        protected CollectionCardFrameViewPool CollectionCardFrameViewPool;
        protected DeckEditorInstantiatingView DeckEditorInstantiatingView;
        protected DeckEditorCardSpriteCache CardSpriteCache;
        protected Signal OnDeckEditorLoadedSignal;
        /// <summary>
        /// Real time of the last single tap; a tap within 0.3 s of it counts as a double tap on
        /// Windows, and it is reset to 0 after one so a third quick tap starts over.
        /// </summary>
        private float LastTapTime;
        /// <summary>
        /// Set when the inventory changes while the screen lacks focus; OnScreenFocus(true) clears
        /// it and runs the rebuild once.
        /// </summary>
        private bool RebuildCardsPendingScreenInteractive;
        /// <summary>
        /// False until OnScreenFocus(true) is called, so inventory changes before that are
        /// deferred.
        /// </summary>
        private bool HasFocus;
        /// <summary>
        /// Empty means no filter; IsCardWithinFilterForGroup then lets every card through.
        /// </summary>
        protected string CurrentFilter = string.Empty;

        /// <summary>
        /// Source of the counts; read once on setup and again on every inventory rebuild.
        /// </summary>
        protected abstract CardScreenDataProvider GetCardScreenDataProvider();

        [Inject]
        public ResourceLoader ResourceLoader { get; set; }

        [Inject]
        public GameObjectInstantiator GameObjectInstantiator { get; set; }

        [Inject]
        public CardDataProvider CardDataProvider { get; set; }

        [Inject]
        public CardScreenCardCountHolder CardCounts { get; set; }

        [Inject]
        public DeckEditorCardViewHolder CardViews { get; set; }

        [Inject]
        public LocalizationMapper LocalizationMapper { get; set; }

        [Inject]
        public LocalDataProvider LocalDataProvider { get; set; }

        [Inject]
        public PlayerInventoryModifiedSignal PlayerInventoryModifiedSignal { get; set; }

        [Inject]
        public GenericSoundSignal GenericSoundSignal { get; set; }

        [Inject]
        public ScreenLoader ScreenLoader { get; set; }

        [Inject]
        public ShowStoreSignal ShowStoreSignal { get; set; }

        [Inject]
        public CardTextSearch CardTextSearch { get; set; }

        [Inject]
        public BravoNor.Application.DefineReader DefinesReader { get; set; }

        [PostConstruct]
        public void Init()
        {
            // Built here because the injected ResourceLoader and CardDataProvider are set only
            // after construction.
            CardSpriteCache = new DeckEditorCardSpriteCache(ResourceLoader, CardDataProvider);
        }

        public virtual void SetConfig(CardScreenConfig config)
        {
            CardScreenConfig = config;
        }

        /// <summary>
        /// CardScreenConfig must already be set. The counts are built last, and they are the
        /// baseline that later inventory diffs are measured against.
        /// </summary>
        public virtual void SetDeckEditorView(CardScreenView view, DeckEditorInstantiatingView owningView)
        {
            CardScreenView = view;
            DeckEditorInstantiatingView = owningView;
            CollectionCardFrameViewPool = new CollectionCardFrameViewPool(CardScreenView.CardFramePrefab.gameObject, CardScreenView.UnusedCardHolderGameObject);
            CardViews.SetCardViewUser(CardScreenView.CardScreenPanelManager);
            CardScreenView.CardScreenPanelManager.OnCardTappedSignal.AddListener(HandleCardTapped);
            CardScreenView.CardScreenPanelManager.OnCardButtonTappedSignal.AddListener(HandleCardButtonTapped);
            CardScreenView.CardScreenPanelManager.OnCardLongPressSignal.AddListener(HandleCardLongPress);
            CardScreenView.CardScreenPanelManager.OnFocusOnCardScrollStarted.AddListener(HandleCardFocusScrollStarted);
            CardScreenView.CardScreenPanelManager.OnAllPanelsUpdated.AddListener(HandlePanelsUpdated);
            DeckEditorInstantiatingView.OnBackButtonPressed.AddListener(OnBackButtonPressed);
            DeckEditorInstantiatingView.OnStoreButtonPressed.AddListener(OnStoreButtonPressed);
            // The Android back button runs the same handler as the HUD back button.
            CardScreenView.OnAndroidBackButtonPressed.AddListener(OnBackButtonPressed);
            CardScreenView.OnCardFilterChanged.AddListener(HandleCardFilterChanged);
            PlayerInventoryModifiedSignal.AddListener(HandleInventoryChanged);
            DeckEditorInstantiatingView.ShowHudButtons(!CardScreenConfig.HideHudButtons);
            CardScreenView.CardScreenPanelManager.SetupView(CollectionCardFrameViewPool);
            CardCounts.BuildFromDeckDataProvider(GetCardScreenDataProvider());
        }

        private void HandlePanelsUpdated()
        {
            CollectionCardFrameViewPool.DeepFreezeDeadObjects();
        }

        /// <summary>
        /// An unchanged filter returns before any rebuild. Each filtering location is cleared,
        /// refilled and resorted in turn; locations that ignore the filter keep their views
        /// untouched.
        /// </summary>
        private void HandleCardFilterChanged(string newFilter)
        {
            if (newFilter == CurrentFilter)
            {
                return;
            }
            CurrentFilter = newFilter;
            List<CardLocation> locations = GetFilteredLocations();
            for (int i = 0; i < locations.Count; i++)
            {
                ClearCardViews(locations[i]);
                AddCardsToViewInLocation(locations[i]);
                SortCardsInLocation(locations[i]);
            }
            UpdateFilterViewState();
        }

        protected void UpdateFilterViewState()
        {
            CardScreenView.SetCardFilterState(!string.IsNullOrEmpty(CurrentFilter));
        }

        /// <summary>
        /// Returns the locations that filter, in Deck, Owned, Unowned order; if none filter, the
        /// list is empty and a filter change only updates the filter state.
        /// </summary>
        private List<CardLocation> GetFilteredLocations()
        {
            List<CardLocation> locations = new List<CardLocation>();
            if (CardScreenView.GetGroupConfig(CardLocation.Deck).ShowOnlyFilteredCards)
            {
                locations.Add(CardLocation.Deck);
            }
            if (CardScreenView.GetGroupConfig(CardLocation.Owned).ShowOnlyFilteredCards)
            {
                locations.Add(CardLocation.Owned);
            }
            if (CardScreenView.GetGroupConfig(CardLocation.Unowned).ShowOnlyFilteredCards)
            {
                locations.Add(CardLocation.Unowned);
            }
            return locations;
        }

        /// <summary>
        /// Clears views and cancels pending sprite loads, then stops listening for inventory
        /// changes.
        /// </summary>
        public virtual void OnRemove()
        {
            ClearAllCardViews();
            CardSpriteCache.CancelOutstandingLoads();
            PlayerInventoryModifiedSignal.RemoveListener(HandleInventoryChanged);
        }

        /// <summary>
        /// Sprites are requested for every card id in every location, including ids with zero
        /// count; the signal is dispatched from OnAllCardSpritesLoaded.
        /// </summary>
        public virtual void PerformAdditionalResourceLoadsAndSignalWhenDone(Signal onDeckEditorLoadedSignal)
        {
            OnDeckEditorLoadedSignal = onDeckEditorLoadedSignal;
            CardSpriteCache.LoadSpritesAsync(CardCounts.GetAllCardTypes(), OnAllCardSpritesLoaded);
        }

        protected virtual void OnAllCardSpritesLoaded()
        {
            // Clearing first keeps views from being added twice if this runs again.
            ClearAllCardViews();
            AddAllCardsToView();
            OnDeckEditorLoadedSignal.Dispatch();
        }

        /// <summary>
        /// Returns one entry for each group view of each non-empty location. For example, Deck with
        /// 3 cards and 2 group views, empty Owned and Unowned with 5 cards and 1 group gives Deck,
        /// Deck, Unowned.
        /// </summary>
        protected IEnumerable<CardLocation> GetCardLocationListForEachGroupWithCards()
        {
            return GetCardLocationListForEachGroupWithCards(new CardLocation[] { CardLocation.Deck, CardLocation.Owned, CardLocation.Unowned });
        }

        protected IEnumerable<CardLocation> GetCardLocationListForEachGroupWithCards(IEnumerable<CardLocation> inLocations)
        {
            List<CardLocation> result = new List<CardLocation>();
            foreach (CardLocation location in inLocations)
            {
                FillListWithLocationForEachGroup(result, location);
            }
            return result;
        }

        private void FillListWithLocationForEachGroup(List<CardLocation> outList, CardLocation location)
        {
            // Uses the summed count, so a location that holds only zero-count entries counts as
            // empty and adds nothing.
            if (CardCounts.GetCardCount(location) > 0)
            {
                int groupCount = CardScreenView.CardScreenPanelManager.GetCardGroupViews(location).Count;
                for (int i = 0; i < groupCount; i++)
                {
                    outList.Add(location);
                }
            }
        }

        public virtual void OnFullyLoadedAndVisible()
        {
        }

        public virtual void OnScreenFocus(bool gainedFocus)
        {
            HasFocus = gainedFocus;
            // The pending rebuild runs only on gaining focus; losing focus just records the state.
            if (gainedFocus && RebuildCardsPendingScreenInteractive)
            {
                RebuildCardsPendingScreenInteractive = false;
                RebuildCardsAfterInventoryChange();
            }
        }

        protected void ClearCardViews(CardLocation inLocation)
        {
            CardViews.Clear(inLocation);
        }

        protected void ClearAllCardViews()
        {
            CardViews.Clear();
        }

        /// <summary>
        /// Each location is filled and then sorted before the next one.
        /// </summary>
        protected void AddAllCardsToView()
        {
            AddCardsToViewInLocation(CardLocation.Deck);
            SortCardsInLocation(CardLocation.Deck);
            AddCardsToViewInLocation(CardLocation.Owned);
            SortCardsInLocation(CardLocation.Owned);
            AddCardsToViewInLocation(CardLocation.Unowned);
            SortCardsInLocation(CardLocation.Unowned);
        }

        private void AddCardsToViewInLocation(CardLocation cardLocation)
        {
            CardScreenView.DeckEditorGroupConfig groupConfig = CardScreenView.GetGroupConfig(cardLocation);
            Dictionary<int, int> counts = CardCounts.GetCardCounts(cardLocation);
            foreach (KeyValuePair<int, int> entry in counts)
            {
                int cardId = entry.Key;
                int count = entry.Value;
                // Zero or negative counts are shown only when the group allows zero cards; the
                // filter check comes after this.
                if (count > 0 || groupConfig.AllowZeroCards)
                {
                    if (IsCardWithinFilterForGroup(cardId, cardLocation))
                    {
                        AddNewCardViewToLocation(cardId, cardLocation);
                    }
                }
            }
        }

        protected virtual void SortCardsInLocation(CardLocation cardLocation)
        {
            CardScreenView.CardScreenPanelManager.SortGroupsInLocation(cardLocation, GetCardSorterForLocation(cardLocation));
        }

        /// <summary>
        /// Short-circuits, so the text search runs only when a filter is set and this location's
        /// group filters.
        /// </summary>
        protected bool IsCardWithinFilterForGroup(int cardId, CardLocation cardLocation)
        {
            return string.IsNullOrEmpty(CurrentFilter)
                || !CardScreenView.GetGroupConfig(cardLocation).ShowOnlyFilteredCards
                || CardTextSearch.Matches(CardDataProvider.GetCardData(cardId), CurrentFilter);
        }

        /// <summary>
        /// Count and disabled state are applied before the new marker, then the view goes into the
        /// group given by GetGroupIndexForCard; the returned handle identifies the view in later
        /// calls.
        /// </summary>
        protected FancyPanelItemHandle AddNewCardViewToLocation(int cardId, CardLocation cardLocation)
        {
            CollectionCardFrameViewConfiguration viewConfig = CreateViewConfigForCardData(cardId);
            CardScreenView.DeckEditorGroupConfig groupConfig = CardScreenView.GetGroupConfig(cardLocation);
            viewConfig.ShowCount = groupConfig.ShowCardCount;
            SetupViewConfigForCardCount(ref viewConfig, cardLocation, cardId);
            SetupViewConfigForCardNewMarkers(ref viewConfig, cardLocation, cardId);
            int groupIndex = GetGroupIndexForCard(cardId, cardLocation);
            return CardViews.AddView(cardId, viewConfig, cardLocation, groupIndex);
        }

        /// <summary>
        /// Default: no card is marked new; subclasses override this.
        /// </summary>
        protected virtual bool IsNewCard(int cardId, CardLocation cardLocation)
        {
            return false;
        }

        protected virtual string GetNewMarkerTextOverride(int cardId, CardLocation cardLocation)
        {
            return string.Empty;
        }

        protected void RemoveCardView(FancyPanelItemHandle cardHandle)
        {
            CardViews.RemoveView(cardHandle);
        }

        private CollectionCardFrameViewConfiguration CreateViewConfigForCardData(int cardId)
        {
            CardData cardData = CardDataProvider.GetCardData(cardId);
            Sprite sprite = CardSpriteCache.GetSprite(cardData.Id);
            return CollectionCardFrameViewConfiguration.CreateFromCardData(cardData, sprite);
        }

        /// <summary>
        /// The two-argument CanMoveCard returns CardsInSourceCantBeMovedAtAll when the group has no
        /// move target, so for such a group an empty stack is disabled only through AlwaysDisabled.
        /// </summary>
        private void SetupViewConfigForCardCount(ref CollectionCardFrameViewConfiguration viewConfig, CardLocation cardLocation, int cardId)
        {
            CardScreenView.DeckEditorGroupConfig groupConfig = CardScreenView.GetGroupConfig(cardLocation);
            int count = CardCounts.GetCardCount(cardId, cardLocation);
            viewConfig.CountAmount = count;
            viewConfig.Disabled = groupConfig.AlwaysDisabled
                || (groupConfig.DisableWhenStackIsEmpty && CanMoveCard(cardId, cardLocation) == MoveCardFailureReason.NotEnoughInSource);
        }

        private void SetupViewConfigForCardNewMarkers(ref CollectionCardFrameViewConfiguration viewConfig, CardLocation cardLocation, int cardId)
        {
            CardScreenView.DeckEditorGroupConfig groupConfig = CardScreenView.GetGroupConfig(cardLocation);
            viewConfig.ShowNewMarker = groupConfig.ShowNewMarkers && IsNewCard(cardId, cardLocation);
            // The override text is written only when the marker is shown; otherwise the config
            // keeps its previous value.
            if (viewConfig.ShowNewMarker)
            {
                viewConfig.NewMarkerTextOverride = GetNewMarkerTextOverride(cardId, cardLocation);
            }
        }

        /// <summary>
        /// An Invalid target returns before any counts are checked.
        /// </summary>
        protected MoveCardFailureReason CanMoveCard(int cardId, CardLocation cardLocation)
        {
            CardScreenView.DeckEditorGroupConfig groupConfig = CardScreenView.GetGroupConfig(cardLocation);
            CardLocation target = groupConfig.CanMoveCardsTo;
            if (target == CardLocation.Invalid)
            {
                return MoveCardFailureReason.CardsInSourceCantBeMovedAtAll;
            }
            return CanMoveCard(cardId, cardLocation, target);
        }

        /// <summary>
        /// Checks run in order (source count, per-card limit, total limit), and the first failure
        /// is returned. A limit of zero or less means no limit. For example, with MaximumCardCount
        /// 2 and two copies already in the target, 2 + 1 &gt; 2 gives TooManyInTarget even if the
        /// total limit is also reached.
        /// </summary>
        protected virtual MoveCardFailureReason CanMoveCard(int cardId, CardLocation sourceLocation, CardLocation targetLocation)
        {
            int sourceCount = CardCounts.GetCardCount(cardId, sourceLocation);
            if (sourceCount <= 0)
            {
                return MoveCardFailureReason.NotEnoughInSource;
            }
            CardScreenView.DeckEditorGroupConfig targetConfig = CardScreenView.GetGroupConfig(targetLocation);
            if (targetConfig.MaximumCardCount > 0)
            {
                int targetCount = CardCounts.GetCardCount(cardId, targetLocation);
                if (targetCount + 1 > targetConfig.MaximumCardCount)
                {
                    return MoveCardFailureReason.TooManyInTarget;
                }
            }
            if (targetConfig.MaximumTotalCardCount > 0)
            {
                int targetTotal = CardCounts.GetCardCount(targetLocation);
                if (targetTotal + 1 > targetConfig.MaximumTotalCardCount)
                {
                    return MoveCardFailureReason.TooManyInTargetCollection;
                }
            }
            return MoveCardFailureReason.Success;
        }

        /// <summary>
        /// Reads the view's current config, updates its count, disabled state, new marker and
        /// buttons, and writes it back; the location and card id come from CardViews, so the handle
        /// must still be registered there.
        /// </summary>
        protected void RefreshCardViewConfigAfterCountChange(FancyPanelItemHandle cardHandle)
        {
            CardGroupView groupView = CardScreenView.CardScreenPanelManager.GetCardGroupView(cardHandle);
            CollectionCardFrameViewConfiguration viewConfig = groupView.GetViewConfiguration(cardHandle);
            CardLocation location = CardViews.GetLocation(cardHandle);
            int cardId = CardViews.GetCardId(cardHandle);
            SetupViewConfigForCardCount(ref viewConfig, location, cardId);
            SetupViewConfigForCardNewMarkers(ref viewConfig, location, cardId);
            viewConfig.ButtonTypes = GetButtonsForCard(cardId, location);
            groupView.SetViewConfiguration(cardHandle, viewConfig);
        }

        /// <summary>
        /// Builds at most two buttons, with the move button first. For example, a group with a
        /// target, a successful move check and ShowInfoButton set gives CanMoveButtonStyle then
        /// Info. A chosen style of Invalid drops the move button, and without a target only Info or
        /// an empty array remains.
        /// </summary>
        protected virtual CollectionCardButtonUnderlayView.ButtonStyleType[] GetButtonsForCard(int cardId, CardLocation cardLocation)
        {
            CardScreenView.DeckEditorGroupConfig groupConfig = CardScreenView.GetGroupConfig(cardLocation);
            CardLocation target = groupConfig.CanMoveCardsTo;
            CollectionCardButtonUnderlayView.ButtonStyleType moveButton = CollectionCardButtonUnderlayView.ButtonStyleType.Invalid;
            if (target != CardLocation.Invalid)
            {
                moveButton = CanMoveCard(cardId, cardLocation) == MoveCardFailureReason.Success
                    ? groupConfig.CanMoveButtonStyle
                    : groupConfig.CannotMoveButtonStyle;
            }
            bool hasMoveButton = moveButton != CollectionCardButtonUnderlayView.ButtonStyleType.Invalid;
            int buttonCount = (hasMoveButton ? 1 : 0) + (groupConfig.ShowInfoButton ? 1 : 0);
            CollectionCardButtonUnderlayView.ButtonStyleType[] buttons = new CollectionCardButtonUnderlayView.ButtonStyleType[buttonCount];
            int index = 0;
            if (hasMoveButton)
            {
                buttons[index] = moveButton;
                index++;
            }
            if (groupConfig.ShowInfoButton)
            {
                buttons[index] = CollectionCardButtonUnderlayView.ButtonStyleType.Info;
            }
            return buttons;
        }

        /// <summary>
        /// Default: every card goes into the first group of its location.
        /// </summary>
        protected virtual int GetGroupIndexForCard(int cardId, CardLocation cardLocation)
        {
            return 0;
        }

        /// <summary>
        /// A new sorter is built on each call from the view's sort instructions for that location.
        /// </summary>
        protected virtual IComparer<int> GetCardSorterForLocation(CardLocation location)
        {
            List<DeckEditorCardSorter.SortInstruction> sortOrder = CardScreenView.GetCardSortOrderForLocation(location);
            return new DeckEditorCardSorter(CardDataProvider, LocalizationMapper, sortOrder);
        }

        /// <summary>
        /// Tapping in Owned or Unowned builds one list over both locations; tapping in Deck builds
        /// a list of the deck only. Any other location gives an empty list and leaves
        /// InitiallyViewedItemIndex unset, as does a handle that is not found.
        /// </summary>
        protected CardInspectionOverlayConfig GetCardInspectionConfig(FancyPanelItemHandle cardHandle)
        {
            CardInspectionOverlayConfig config = new CardInspectionOverlayConfig
            {
                Wrapping = false,
                ShowCrafting = true
            };
            CardLocation location = CardViews.GetLocation(cardHandle);
            int initialIndex = -1;
            List<int> cardIds = new List<int>();
            if (location == CardLocation.Owned || location == CardLocation.Unowned)
            {
                initialIndex = AddAllCardsFromGroupsToListReturnIndexIfMatchFound(new List<CardLocation> { CardLocation.Owned, CardLocation.Unowned }, cardIds, cardHandle);
            }
            else if (location == CardLocation.Deck)
            {
                initialIndex = AddAllCardsFromGroupsToListReturnIndexIfMatchFound(new List<CardLocation> { CardLocation.Deck }, cardIds, cardHandle);
            }
            if (initialIndex >= 0)
            {
                config.InitiallyViewedItemIndex = initialIndex;
            }
            foreach (int cardId in cardIds)
            {
                config.ItemsToBeViewed.Add(new InspectionItem(cardId));
            }
            return config;
        }

        /// <summary>
        /// Walks group views in the order GetCardGroupViews returns them and appends every card id.
        /// The index is the tapped card's position in the whole list; for example, 4 cards before
        /// it and it is the second card of the next group gives 5. If the handle matched twice, the
        /// later position would win; with no match the result is -1.
        /// </summary>
        private int AddAllCardsFromGroupsToListReturnIndexIfMatchFound(List<CardLocation> locations, List<int> list, FancyPanelItemHandle cardHandle)
        {
            int matchIndex = -1;
            List<CardGroupView> groupViews = CardScreenView.CardScreenPanelManager.GetCardGroupViews(locations);
            for (int i = 0; i < groupViews.Count; i++)
            {
                int cardCount = groupViews[i].GetCardCount();
                for (int j = 0; j < cardCount; j++)
                {
                    FancyPanelItemHandle handle = groupViews[i].GetCardHandleByIndex(j);
                    int cardId = CardViews.GetCardId(handle);
                    list.Add(cardId);
                    if (handle.Equals(cardHandle))
                    {
                        matchIndex = list.Count - 1;
                    }
                }
            }
            return matchIndex;
        }

        /// <summary>
        /// Several changes while unfocused still give a single rebuild, because the flag is a
        /// boolean and the rebuild diffs the current data.
        /// </summary>
        private void HandleInventoryChanged()
        {
            if (!HasFocus)
            {
                RebuildCardsPendingScreenInteractive = true;
            }
            else
            {
                RebuildCardsAfterInventoryChange();
            }
        }

        /// <summary>
        /// The diff is new minus old. Sprites for changed ids are loaded blocking so views added by
        /// the diff have sprites, and the diff is then applied to CardCounts in place.
        /// </summary>
        protected virtual void RebuildCardsAfterInventoryChange()
        {
            CardScreenCardCountHolder newCounts = new CardScreenCardCountHolder();
            newCounts.BuildFromDeckDataProvider(GetCardScreenDataProvider());
            CardScreenCardCountHolder diff = CardScreenCardCountHolderDiffCalculator.CalculateDiff(CardCounts, newCounts);
            CardSpriteCache.LoadSpritesBlocking(diff.GetAllCardTypes());
            ApplyCardCountDiff(CardCounts, diff);
        }

        /// <summary>
        /// Only Deck, Unowned and Owned are applied, each followed by a resort of that location.
        /// </summary>
        private void ApplyCardCountDiff(CardScreenCardCountHolder cardCounts, CardScreenCardCountHolder cardCountDiff)
        {
            ApplyCardCountDiff(cardCounts, cardCountDiff, CardLocation.Deck);
            SortCardsInLocation(CardLocation.Deck);
            ApplyCardCountDiff(cardCounts, cardCountDiff, CardLocation.Unowned);
            SortCardsInLocation(CardLocation.Unowned);
            ApplyCardCountDiff(cardCounts, cardCountDiff, CardLocation.Owned);
            SortCardsInLocation(CardLocation.Owned);
        }

        private void ApplyCardCountDiff(CardScreenCardCountHolder cardCounts, CardScreenCardCountHolder cardCountDiff, CardLocation location)
        {
            CardScreenView.DeckEditorGroupConfig groupConfig = CardScreenView.GetGroupConfig(location);
            bool allowZeroCards = groupConfig.AllowZeroCards;
            foreach (int cardId in cardCountDiff.GetCardTypes(location))
            {
                int change = cardCountDiff.GetCardCount(cardId, location);
                int oldCount = cardCounts.GetCardCount(cardId, location);
                int newCount = oldCount + change;
                // With zero cards allowed, a key that is present but at zero still counts as an
                // existing view.
                bool existedBefore = oldCount > 0 || (allowZeroCards && cardCounts.GetCardCounts(location).ContainsKey(cardId));
                // With zero cards allowed, a card that had copies keeps its view at zero. For
                // example, old 2 with change -2 gives a refresh rather than a removal; if zero
                // cards are not allowed, the view is removed.
                bool existsAfter = newCount > 0 || (oldCount > 0 && allowZeroCards);
                // Counts are updated before the view so the refresh reads the new count. Cards
                // outside the filter get new counts but no view change.
                cardCounts.AddCard(cardId, location, change);
                if (IsCardWithinFilterForGroup(cardId, location))
                {
                    UpdateIndividualCardViewAfterInventoryChange(location, cardId, existedBefore, existsAfter);
                }
            }
        }

        private void UpdateIndividualCardViewAfterInventoryChange(CardLocation location, int cardId, bool cardExistedBeforeChange, bool cardExistsAfterChange)
        {
            // A card that exists neither before nor after the change leaves the views untouched.
            if (!cardExistedBeforeChange && cardExistsAfterChange)
            {
                AddNewCardViewToLocation(cardId, location);
            }
            else if (cardExistedBeforeChange && !cardExistsAfterChange)
            {
                FancyPanelItemHandle handle = CardViews.FindHandleForCardIdInLocation(cardId, location);
                RemoveCardView(handle);
            }
            else if (cardExistedBeforeChange && cardExistsAfterChange)
            {
                FancyPanelItemHandle handle = CardViews.FindHandleForCardIdInLocation(cardId, location);
                RefreshCardViewConfigAfterCountChange(handle);
            }
        }

        protected virtual void HandleCardTapped(FancyPanelItemHandle cardHandle)
        {
            // A right mouse button release is ignored.
            if (Input.GetMouseButtonUp(1))
            {
                return;
            }
            GenericSoundSignal.Dispatch(GenericSoundData.GetInstance(CardScreenView.CardTappedAudioEvent));
            // Refreshed first so the underlay buttons reflect the current counts.
            RefreshCardViewConfigAfterCountChange(cardHandle);
            // Time.realtimeSinceStartup ignores time scale, so the 0.3 s double-tap window is in
            // real seconds; a double tap opens the card as if its Info button were tapped.
            if (DefinesReader.IsWindows(true) && Time.realtimeSinceStartup - LastTapTime < 0.3f)
            {
                HandleCardButtonTapped(cardHandle, CollectionCardButtonUnderlayView.ButtonStyleType.Info);
                LastTapTime = 0f;
            }
            else
            {
                CardScreenView.CardScreenPanelManager.ToggleButtonUnderlay(CardScreenView.CardButtonUnderlayPrefab, cardHandle);
                LastTapTime = Time.realtimeSinceStartup;
            }
        }

        /// <summary>
        /// Empty by default; subclasses handle long presses.
        /// </summary>
        protected virtual void HandleCardLongPress(FancyPanelItemHandle cardHandle)
        {
        }

        /// <summary>
        /// Empty by default; subclasses handle buttons, including the Info opened by a double tap.
        /// </summary>
        protected virtual void HandleCardButtonTapped(FancyPanelItemHandle cardHandle, CollectionCardButtonUnderlayView.ButtonStyleType buttonType)
        {
        }

        private void HandleCardFocusScrollStarted()
        {
            GenericSoundSignal.Dispatch(GenericSoundData.GetInstance(CardScreenView.ScrollToFocusOnCardAudioEvent));
        }

        protected virtual void OnBackButtonPressed()
        {
            // Pops this screen from the screen loader.
            ScreenLoader.PopScreen();
        }

        private void OnStoreButtonPressed()
        {
            ShowStoreSignal.Dispatch(StoreTab.Default);
        }

        /// <summary>
        /// Only Success allows a move; each other value names the first check that failed.
        /// </summary>
        protected enum MoveCardFailureReason
        {
            Success = 0,
            NotEnoughInSource = 1,
            TooManyInTarget = 2,
            TooManyInTargetCollection = 3,
            CardsInSourceCantBeMovedAtAll = 4
        }
    }
}
