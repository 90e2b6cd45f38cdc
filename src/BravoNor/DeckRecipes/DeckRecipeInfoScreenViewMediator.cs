/*
 * Drives the deck recipe info screen: it looks up the recipe named by the view's context, works
 * out which of its cards the player owns, loads the card sprites, and then fills the view. The
 * fill covers the name, the visual state, the deck widget, the section headers, the progress
 * label, the pack image and two card panels (owned, then unowned). The inventory-modified listener
 * is added only after the sprite load completes and is removed in OnRemove; each inventory change
 * recomputes ownership and refills everything. Button signals lead to the mini store, a gem
 * purchase confirmation, custom deck creation, card or hero inspection, play-now selection or
 * popping the screen. In FTUE mode a fake card inventory can replace the real one and card taps
 * are ignored. A header view, an adapter that pushes header data onto it and a pooled panel item
 * for it follow the mediator.
 */
using System;
using System.Collections.Generic;
using System.Text;
using BravoNor.Application;
using BravoNor.CardInspection;
using BravoNor.Common;
using BravoNor.Core.Utilities;
using BravoNor.DeckEditor.Selector;
using BravoNor.DeckSelector;
using BravoNor.Decks;
using BravoNor.Engine.Data;
using BravoNor.Game;
using BravoNor.UI;
using strange.extensions.mediation.impl;
using UnityEngine;
using BravoNor.CopernicusEvents;
using BravoNor.DeckEditor;
using BravoNor.Inventory;
using BravoNor.Store;
using BravoNor.Utilities;
using ValidationAndParsing;
using Object = UnityEngine.Object;
using CardData = BravoNor.Core.Utilities.CardData;

namespace BravoNor.DeckRecipes
{
    public class DeckRecipeInfoScreenViewMediator : Mediator
    {
        [Inject] public DeckRecipeInfoScreenView View { private get; set; }
        [Inject] public ResourceLoader ResourceLoader { private get; set; }
        [Inject] public PlayerInventoryHolder PlayerInventoryHolder { private get; set; }
        [Inject] public CardDataProvider CardDataProvider { private get; set; }
        [Inject] public ScreenLoader ScreenLoader { private get; set; }
        [Inject] public LocalizationMapper LocalizationMapper { private get; set; }
        [Inject] public ShowCardInspectionOverlaySignal ShowCardInspectionOverlaySignal { private get; set; }
        [Inject] public PlayerInventoryModifiedSignal PlayerInventoryModifiedSignal { get; set; }
        [Inject] public PurchaseDeckRecipeSignal PurchaseDeckRecipeSignal { private get; set; }
        [Inject] public PlayerDeckProvider PlayerDeckProvider { private get; set; }
        [Inject] public ShowDeckEditorForPlayerDeckSignal ShowDeckEditorForPlayerDeckSignal { private get; set; }
        [Inject] public DeckRecipeProvider DeckRecipeProvider { private get; set; }
        [Inject] public NewCardDataForRecipeProvider NewCardDataForRecipeProvider { private get; set; }
        [Inject] public DeckRecipeAcquisitionMethodCalculator DeckRecipeAcquisitionMethodCalculator { private get; set; }
        [Inject] public FancyDeckWidgetDataFactory FancyDeckWidgetDataFactory { private get; set; }
        [Inject] public CardPurchaseCostCalculator CardPurchaseCostCalculator { private get; set; }
        [Inject] public NonCashCurrencyStringFormatter NonCashCurrencyStringFormatter { private get; set; }
        [Inject] public ShowMiniStoreSignal ShowMiniStoreSignal { private get; set; }
        [Inject] public NimbleNetwork NimbleNetwork { private get; set; }
        [Inject] public ShowGenericErrorMessageBoxSignal ShowGenericErrorMessageBoxSignal { private get; set; }
        [Inject] public ShowGenericYesNoMessageBoxSignal ShowGenericYesNoMessageBoxSignal { private get; set; }
        [Inject] public CustomDeckLimitEnforcer CustomDeckLimitEnforcer { private get; set; }
        [Inject] public DeckSelectedSignal DeckSelectedSignal { private get; set; }
        [Inject] public RefreshDeckSelectionSignal RefreshDeckSelectionSignal { private get; set; }
        [Inject] public RecipeDeckBuilder RecipeDeckBuilder { private get; set; }
        [Inject] public MiniStoreService MiniStoreService { private get; set; }
        [Inject] public CatalogService CatalogService { private get; set; }
        [Inject] public PackDataModel PackDataModel { private get; set; }
        [Inject] public ThrottleLookup ThrottleLookup { private get; set; }

        /// <summary>
        /// Built in OnRegister from the injected loader and card data; holds the sprites that
        /// AddCardToPanel reads synchronously, so it must be filled before any panel is populated.
        /// </summary>
        private DeckEditorCardSpriteCache CardSpriteCache;
        /// <summary>
        /// Both poolers deactivate pooled RectTransforms when they are returned and reactivate them
        /// when they are reused; headers and card frames get separate pools because they come from
        /// different prefabs.
        /// </summary>
        private DelegateBasedFancyPanelPooler HeaderPooler;
        private DelegateBasedFancyPanelPooler CardFramePooler;
        private FancyPanel OwnedCardPanel;
        private FancyPanel UnownedCardPanel;
        /// <summary>
        /// Looked up once at registration and never replaced; every later fill, cost and handler
        /// reads this definition.
        /// </summary>
        private DeckRecipeDefinition ActiveDeckRecipeDefinition;
        /// <summary>
        /// Replaced wholesale on every inventory change; cost strings, header texts, the progress
        /// label, panels and the purchase signal all read the current snapshot.
        /// </summary>
        private DeckRecipeOwnershipData DeckRecipeOwnership;
        /// <summary>
        /// Computed once from the scroll rect width at registration; it sets both the column width
        /// of the panel layouts and the size of each card frame item.
        /// </summary>
        private Vector2 CardSize;
        private FancyPanelDeckRecipeHeaderItem OwnedCardHeaderItem;
        private FancyPanelDeckRecipeHeaderItem UnownedCardHeaderItem;
        private FancyDeckWidgetViewAdapter DeckWidgetViewAdapter;
        /// <summary>
        /// Non-null while a pack sprite load is in flight, so OnRemove and a restarted load can
        /// cancel it.
        /// </summary>
        private DeckRecipePackSpriteLoader ActiveDeckRecipePackSpriteLoader;

        /// <summary>
        /// StrangeIoC calls this after injection. The steps must stay in order: the poolers and
        /// CardSize have to exist before CreateCardPanelArea, and ownership has to be known before
        /// the sprite load completes and the view is filled.
        /// </summary>
        public override void OnRegister()
        {
            View.BuyPackButtonTappedSignal.AddListener(HandleBuyPackTapped);
            View.BuyRemainingCardsTappedSignal.AddListener(HandleBuyRemainingCardsTapped);
            View.CreateCustomDeckTappedSignal.AddListener(HandleCreateCustomDeckTapped);
            View.BackButtonTappedSignal.AddListener(HandleBackButtonTapped);
            View.UnownedHeroIconTappedSignal.AddListener(HandleUnownedHeroTapped);
            View.PlayNowTappedSignal.AddListener(HandlePlayNowTapped);
            
            // FTUE mode hides some objects here once; SetVisualStateFromOwnershipData checks the
            // same context value again when choosing the screen state.
            if (View.GetContext().ShownFrom == DeckRecipeInfoScreenShownFrom.Ftue)
            {
                View.HideObjectsForFtueMode();
            }

            // The first delegate is a no-op; the other two toggle the GameObject's active flag
            // through HandleObjectSentToPool and HandleObjectRevivedFromPool.
            CardFramePooler = new DelegateBasedFancyPanelPooler(View.CardFramePrefab.GetComponent<RectTransform>(), arg => { }, HandleObjectSentToPool, HandleObjectRevivedFromPool);
            HeaderPooler = new DelegateBasedFancyPanelPooler(View.GroupHeader.GetComponent<RectTransform>(), arg => { }, HandleObjectSentToPool, HandleObjectRevivedFromPool);
            CardSpriteCache = new DeckEditorCardSpriteCache(ResourceLoader, CardDataProvider);
            // CreateCardPanelArea reads CardSize.x for the column layout, so this call must come
            // first.
            CardSize = CalculateCardSize();
            CreateCardPanelArea();

            ActiveDeckRecipeDefinition = DeckRecipeProvider.TryFindDeckRecipe(View.GetContext().DeckRecipeId);
            // Ownership is measured against the effective inventory, so in FTUE mode it reflects
            // the context's fake card counts rather than the player's real cards.
            DeckRecipeOwnership = DeckRecipeOwnershipCalculator.CalculateRecipeOwnership(GetEffectivePlayerCardInventory(), ActiveDeckRecipeDefinition);
            DeckWidgetViewAdapter = new FancyDeckWidgetViewAdapter();

            // The view stays empty until the sprite load reports completion; only then does
            // OnResourceLoadComplete fill it and signal that it is ready.
            StartResourceLoads(OnResourceLoadComplete);
        }

        /// <summary>
        /// Undoes the work of OnResourceLoadComplete and StartPackSpriteLoad so that neither a
        /// later inventory change nor a late pack sprite callback reaches a removed view.
        /// </summary>
        public override void OnRemove()
        {
            PlayerInventoryModifiedSignal.RemoveListener(HandlePlayerInventoryUpdated);
            CancelPackSpriteLoad();
        }

        /// <summary>
        /// Returns a card id to count map; a non-null fake inventory in the context takes priority,
        /// otherwise the local player's real card counts are used.
        /// </summary>
        private Dictionary<int, int> GetEffectivePlayerCardInventory()
        {
            return View.GetContext().FakePlayerInventoryForFtue ?? PlayerInventoryHolder.GetLocalPlayerInventory().Cards;
        }

        private void UpdateBuyDeckButtonText()
        {
            View.SetBuyDeckButtonText(GetPurchaseDeckCostString());
        }

        /// <summary>
        /// Only the unowned cards are priced, so the gem cost shrinks as the player collects more
        /// of the recipe.
        /// </summary>
        private string GetPurchaseDeckCostString()
        {
            int cost = CardPurchaseCostCalculator.CostInGems(DeckRecipeOwnership.UnownedCards);
            return NonCashCurrencyStringFormatter.FormattedGemsPrice(cost);
        }

        /// <summary>
        /// Spark cost of the same unowned card set, shown as the right-aligned text of the unowned
        /// header.
        /// </summary>
        private string GetSparkDeckCostString()
        {
            int cost = CardPurchaseCostCalculator.CostInSparks(DeckRecipeOwnership.UnownedCards);
            return NonCashCurrencyStringFormatter.FormattedSparkCost(cost, false);
        }

        /// <summary>
        /// Splits the scroll rect width evenly across the configured columns and derives the height
        /// by dividing by a fixed factor; for example, width 700 with 5 columns gives 140 wide and
        /// about 98 high.
        /// </summary>
        private Vector2 CalculateCardSize()
        {
            RectTransform scrollRectTransform = View.CardScrollRect.GetComponent<RectTransform>();
            float panelWidth = scrollRectTransform.rect.width;

            float cardWidth = panelWidth / View.CardColumns;
            float cardHeight = cardWidth / 1.428571f;

            return new Vector2(cardWidth, cardHeight);
        }

        /// <summary>
        /// The scroll rect receives four entries in a fixed order: owned header, owned panel,
        /// unowned header, unowned panel. Header texts start empty and are set later by
        /// FillHeaderValuesFromOwnershipData.
        /// </summary>
        private void CreateCardPanelArea()
        {
            OwnedCardHeaderItem = new FancyPanelDeckRecipeHeaderItem(new DeckRecipeListHeaderData { HeaderText = string.Empty, RightAlignedText = string.Empty }, HeaderPooler);
            View.CardScrollRect.AddItem(OwnedCardHeaderItem);
            OwnedCardPanel = CreateAndAddCardPanel();

            UnownedCardHeaderItem = new FancyPanelDeckRecipeHeaderItem(new DeckRecipeListHeaderData { HeaderText = string.Empty, RightAlignedText = string.Empty }, HeaderPooler);
            View.CardScrollRect.AddItem(UnownedCardHeaderItem);
            UnownedCardPanel = CreateAndAddCardPanel();
        }

        /// <summary>
        /// The joiner gets the final callback; each load registers itself as one expected
        /// completion, so further loads can be added here.
        /// </summary>
        private void StartResourceLoads(Action onComplete)
        {
            Joiner resourceLoadJoiner = new Joiner(onComplete);
            StartCardSpriteLoad(resourceLoadJoiner);
        }

        private void StartCardSpriteLoad(Joiner resourceLoadJoiner)
        {
            // The expected completion is counted before the load starts, so a load that finishes
            // at once still matches a pending expectation.
            resourceLoadJoiner.IncrementExpectedCompletions();
            // The recipe's id to count map is reduced to its keys, so each distinct card sprite is
            // requested once however many copies the recipe uses.
            Dictionary<int, int> deckContents = DeckRecipeDataUtils.ConvertToCardsAndCounts(ActiveDeckRecipeDefinition);
            List<int> deckCardIds = new List<int>(deckContents.Keys);
            CardSpriteCache.LoadSpritesAsync(deckCardIds, resourceLoadJoiner.OnCompletion);
        }

        /// <summary>
        /// Any earlier loader is cancelled and the image hidden first, so a refill after an
        /// inventory change never shows a stale pack. With no valid offers the image stays hidden.
        /// </summary>
        private void StartPackSpriteLoad()
        {
            CancelPackSpriteLoad();
            View.HidePackImage();

            List<string> packOfferIds = GetValidPackOfferIds();
            if (packOfferIds.Count > 0)
            {
                ActiveDeckRecipePackSpriteLoader = new DeckRecipePackSpriteLoader(MiniStoreService, CatalogService, ResourceLoader, PackDataModel);
                ActiveDeckRecipePackSpriteLoader.Start(packOfferIds, OnPackSpriteLoadComplete);
            }
        }

        /// <summary>
        /// Used both for the pack image and for the mini store's offer list, so both show the same
        /// offers. For example, a recipe reachable by Booster and Silver, with HeroLevels on but an
        /// empty hero-level list, yields BuyPacksOfferIds followed by the view's silver offer.
        /// </summary>
        private List<string> GetValidPackOfferIds()
        {
            List<string> packOfferIds = new List<string>();

            List<DeckRecipeAcquisitionMethod> acquisitionMethods = DeckRecipeAcquisitionMethodCalculator.CalculateAcquisitionMethods(ActiveDeckRecipeDefinition);
            if (acquisitionMethods.Contains(DeckRecipeAcquisitionMethod.Booster))
            {
                List<string> offerIds = null;
                // Prefer level-specific offers, if HeroLevels is enabled.
                if (ThrottleLookup.IsThrottleEnabled(GatsFeatureToggleKeys.HeroLevels))
                {
                    offerIds = ActiveDeckRecipeDefinition.BuyPacksOfferIdsForHeroLevels;
                }
                // Fallback to original offers.
                if (offerIds == null || offerIds.Count == 0)
                {
                    offerIds = ActiveDeckRecipeDefinition.BuyPacksOfferIds;
                }
                packOfferIds.AddRange(offerIds);
            }

            if (acquisitionMethods.Contains(DeckRecipeAcquisitionMethod.Silver))
            {
                packOfferIds.Add(View.SilverPackOfferId);
            }

            return packOfferIds;
        }

        /// <summary>
        /// A failed load returns early and leaves the image hidden, as StartPackSpriteLoad left it.
        /// </summary>
        private void OnPackSpriteLoadComplete(bool success, Sprite loadedSprite)
        {
            if (!success)
            {
                return;
            }

            View.ShowPackImage(loadedSprite);
            ActiveDeckRecipePackSpriteLoader = null;
        }

        private void CancelPackSpriteLoad()
        {
            if (ActiveDeckRecipePackSpriteLoader != null)
            {
                ActiveDeckRecipePackSpriteLoader.Cancel();
                ActiveDeckRecipePackSpriteLoader = null;
            }
        }

        /// <summary>
        /// The view is filled before the inventory listener is added and before SignalViewIsReady,
        /// so listeners to that signal see a complete screen.
        /// </summary>
        private void OnResourceLoadComplete()
        {
            FillViewFromContext();
            FillViewFromOwnershipData();
            FillCardPanelsFromOwnershipData();
            // Added here rather than in OnRegister, so an inventory change during the sprite load
            // cannot refill panels whose sprites are not cached yet.
            PlayerInventoryModifiedSignal.AddListener(HandlePlayerInventoryUpdated);
            View.SignalViewIsReady();
        }

        private void FillViewFromContext()
        {
            View.SetNameLabel(ActiveDeckRecipeDefinition.TitleLocKey);
            View.SetDescriptionLabel(ActiveDeckRecipeDefinition.DescriptionLocKey);
        }

        /// <summary>
        /// Also used for refills after inventory changes, so each step here must tolerate running
        /// again; the pack sprite load is restarted each time.
        /// </summary>
        private void FillViewFromOwnershipData()
        {
            SetVisualStateFromOwnershipData();
            FillDeckWidgetFromOwnershipData();
            FillHeaderValuesFromOwnershipData();
            FillProgressLabelFromOwnershipData();
            StartPackSpriteLoad();
        }

        /// <summary>
        /// States are chosen by precedence: FTUE, then pack opening, then a missing hero, then a
        /// complete recipe, otherwise incomplete. The hero check uses the real inventory even when
        /// a fake FTUE card inventory is active.
        /// </summary>
        private void SetVisualStateFromOwnershipData()
        {
            PlayerInventory playerInventory = PlayerInventoryHolder.GetLocalPlayerInventory();
            bool hasHero = PlayerInventoryUtility.HasHero(ActiveDeckRecipeDefinition.Hero.name, playerInventory.Heroes);

            if (View.GetContext().ShownFrom == DeckRecipeInfoScreenShownFrom.Ftue)
            {
                View.SetStateFtue();
            }
            else if (View.GetContext().ShownFrom == DeckRecipeInfoScreenShownFrom.PackOpening)
            {
                View.SetStatePackOpening();
            }
            else if (!hasHero)
            {
                View.SetStateHeroUnowned();
                View.SetLockedHeroIcon(ActiveDeckRecipeDefinition.Hero.name);
            }
            else if (DeckRecipeOwnership.TotalUnownedCardCount == 0)
            {
                View.SetStateComplete();
            }
            else
            {
                // Only the incomplete state shows the gem price, which is refreshed on every
                // ownership change.
                UpdateBuyDeckButtonText();
                View.SetStateIncomplete();
            
                List<DeckRecipeAcquisitionMethod> acquisitionMethods = DeckRecipeAcquisitionMethodCalculator.CalculateAcquisitionMethods(ActiveDeckRecipeDefinition);
                bool hasBoosterMethod = acquisitionMethods.Contains(DeckRecipeAcquisitionMethod.Booster);
                bool hasSilverMethod = acquisitionMethods.Contains(DeckRecipeAcquisitionMethod.Silver);

                // Buy packs is disabled only when neither Booster nor Silver is available; a
                // Craft-only recipe has no pack offers to show.
                bool shouldDisableBuyPacks = !hasBoosterMethod && !hasSilverMethod;
                View.SetBuyPacksDisabled(shouldDisableBuyPacks);
            }
        }

        /// <summary>
        /// Builds the widget from the recipe and the effective cards, then may override its lock
        /// counter. A missing hero takes precedence over the unlock threshold; for example, a
        /// threshold of 20 with 12 owned cards shows the unlock message formatted with 20.
        /// Otherwise the factory's counter is kept.
        /// </summary>
        private void FillDeckWidgetFromOwnershipData()
        {
            PlayerInventory playerInventory = PlayerInventoryHolder.GetLocalPlayerInventory();
            FancyDeckWidgetData widgetData = FancyDeckWidgetDataFactory.CreateDataForRecipeDeck(ActiveDeckRecipeDefinition, View.FancyDeckWidgetAssets, GetEffectivePlayerCardInventory(), playerInventory.Heroes);

            if (!PlayerInventoryUtility.HasHero(ActiveDeckRecipeDefinition.Hero.name, playerInventory.Heroes))
            {
                widgetData.LockCounter = LocalizationMapper.TranslateString(View.FindHeroLocKey);
            }
            else if (DeckRecipeOwnership.TotalOwnedCardCount < ActiveDeckRecipeDefinition.UnlockThreshold)
            {
                string message = LocalizationMapper.TranslateString(View.UnlockMessageLocKey);
                string formattedMessage = string.Format(message, ActiveDeckRecipeDefinition.UnlockThreshold);
                widgetData.LockCounter = formattedMessage;
            }

            DeckWidgetViewAdapter.Apply(View.RecipeWidgetView, ref widgetData);
        }

        private void FillHeaderValuesFromOwnershipData()
        {
            // When every card is owned, the owned header switches to its all-owned text, its right
            // text is cleared and the unowned header is hidden. Otherwise the unowned header is
            // shown with the acquisition text and the spark cost.
            bool areAllCardsOwned = DeckRecipeOwnership.TotalUnownedCardCount <= 0;

            if (areAllCardsOwned)
            {
                OwnedCardHeaderItem.Data.HeaderText = LocalizationMapper.TranslateString(View.OwnedCardsHeaderAllOwnedLocKey);
                OwnedCardHeaderItem.Data.RightAlignedText = string.Empty;
                UnownedCardHeaderItem.Data.Hidden = true;
            }
            else
            {
                OwnedCardHeaderItem.Data.HeaderText = LocalizationMapper.TranslateString(View.OwnedCardsHeaderLocKey);
                UnownedCardHeaderItem.Data.Hidden = false;
                UnownedCardHeaderItem.Data.HeaderText = GenerateUnownedCardHeaderText();
                UnownedCardHeaderItem.Data.RightAlignedText = GetSparkDeckCostString();
            }

            // Changing Data alone does not update the views; ApplyAdapter pushes the new values
            // through DeckRecipeListHeaderAdapter.
            OwnedCardHeaderItem.ApplyAdapter();
            UnownedCardHeaderItem.ApplyAdapter();
        }

        /// <summary>
        /// With Silver, Booster and Craft available the result reads prefix, booster text, silver
        /// icon, premium icon, then a comma and the crafting text. With only Craft it is the prefix
        /// and the crafting text. With the flag on and no methods, the prefix is followed by a
        /// trailing space.
        /// </summary>
        private string GenerateUnownedCardHeaderText()
        {
            StringBuilder headerStringBuilder = new StringBuilder();

            headerStringBuilder.Append(LocalizationMapper.TranslateString(View.UnownedCardsPrefixLocKey));

            if (View.ShowAcquisitionMethodsInUnownedHeader)
            {
                List<DeckRecipeAcquisitionMethod> acquisitionMethods = DeckRecipeAcquisitionMethodCalculator.CalculateAcquisitionMethods(ActiveDeckRecipeDefinition);
                headerStringBuilder.Append(" ");

                // Track whether we've appended anything already.
                // This is used for joining the method descriptions with commas.
                bool prependComma = false;

                bool hasSilver = acquisitionMethods.Contains(DeckRecipeAcquisitionMethod.Silver);
                bool hasBooster = acquisitionMethods.Contains(DeckRecipeAcquisitionMethod.Booster);
                if (hasSilver || hasBooster)
                {
                    headerStringBuilder.Append(LocalizationMapper.TranslateString(View.UnownedCardsBoosterAcquisitionLocKey));
                    headerStringBuilder.Append(" ");

                    if (hasSilver)
                    {
                        headerStringBuilder.Append(View.UnownedCardsSilverIconString);
                    }

                    if (hasBooster)
                    {
                        headerStringBuilder.Append(View.UnownedCardsPremiumIconString);
                    }

                    prependComma = true;
                }

                if (acquisitionMethods.Contains(DeckRecipeAcquisitionMethod.Craft))
                {
                    if (prependComma)
                    {
                        headerStringBuilder.Append(", ");
                    }

                    headerStringBuilder.Append(LocalizationMapper.TranslateString(View.UnownedCardsCraftingAcquisitionLocKey));
                }
            }

            return headerStringBuilder.ToString();
        }

        private void FillProgressLabelFromOwnershipData()
        {
            if (DeckRecipeOwnership.TotalUnownedCardCount == 0)
            {
                View.SetProgressLabel(LocalizationMapper.TranslateString(View.CompleteProgressBarLocKey));
            }
            else
            {
                string message = LocalizationMapper.TranslateString(View.IncompleteProgressBarLocKey);
                // The owned count fills the first placeholder and a fixed 40 the second, whatever
                // the recipe's actual size.
                string progressText = string.Format(message, DeckRecipeOwnership.TotalOwnedCardCount, 40);
                View.SetProgressLabel(progressText);
            }
        }

        private void FillCardPanelsFromOwnershipData()
        {
            FillOwnedCardPanel();
            FillUnownedCardPanel();
        }

        /// <summary>
        /// Clearing first keeps a refill after an inventory change from adding a second copy of
        /// each card.
        /// </summary>
        private void FillOwnedCardPanel()
        {
            OwnedCardPanel.Clear();
            AddCardsToCardPanel(DeckRecipeOwnership.OwnedCards, OwnedCardPanel, true);
        }

        private void FillUnownedCardPanel()
        {
            UnownedCardPanel.Clear();
            AddCardsToCardPanel(DeckRecipeOwnership.UnownedCards, UnownedCardPanel, false);
        }

        private FancyPanel CreateAndAddCardPanel()
        {
            FancyPanel panel = FancyPanel.CreateSubPanelWithGameObject("OwnedCardPanel");
            panel.SetLayoutProvider(new FancyPanelColumnLayoutProvider { NumColumns = View.CardColumns, ColumnWidth = CardSize.x });
            View.CardScrollRect.AddPanel(panel);

            return panel;
        }

        /// <summary>
        /// Cards are added in sorted order and entries with a count of zero or less are skipped.
        /// The loop id is copied to a local for the tap lambda. Unowned frames are marked disabled,
        /// and new markers appear only on the owned panel: brand-new cards get the default marker,
        /// others show the count of relevant new copies, such as "+2".
        /// </summary>
        private void AddCardsToCardPanel(Dictionary<int, int> cardsAndCounts, FancyPanel panel, bool isOwnedCardPanel)
        {
            IEnumerable<int> sortedCardIds = GetSortedCardIdList(cardsAndCounts.Keys);
            NewCardDataForDeck newCardData = NewCardDataForRecipeProvider.GetNewCardDataForRecipe(View.GetContext().DeckRecipeId);

            foreach (int cardId in sortedCardIds)
            {
                int cardCount = cardsAndCounts[cardId];
                if (cardCount <= 0)
                {
                    continue;
                }

                FancyPanelCollectionCardFrameItem cardFrameItem = AddCardToPanel(cardId, cardCount, panel);
                int localCardId = cardId;
                cardFrameItem.OnCardTappedSignal.AddListener(() => { HandleCardTapped(localCardId, isOwnedCardPanel); });
                cardFrameItem.Data.Disabled = !isOwnedCardPanel;

                if (isOwnedCardPanel && newCardData.CardIdsToRelevantNewCopies.ContainsKey(cardId))
                {
                    NewCardDataForDeck.NewCardDataForDeckEntry relevantEntry = newCardData.CardIdsToRelevantNewCopies[cardId];
                    cardFrameItem.Data.ShowNewMarker = true;

                    if (!relevantEntry.IsBrandNew)
                    {
                        cardFrameItem.Data.NewMarkerTextOverride = string.Format("+{0}", relevantEntry.RelevantNewCopies);
                    }
                }
            }
        }

        /// <summary>
        /// A new sorter is built on each call, so a change to the view's sort order takes effect on
        /// the next fill; the ids are copied into a list before sorting, so the caller's key
        /// collection is left as it is.
        /// </summary>
        private IEnumerable<int> GetSortedCardIdList(IEnumerable<int> cardIds)
        {
            DeckEditorCardSorter cardSorter = new DeckEditorCardSorter(CardDataProvider, LocalizationMapper, View.CardSortOrder);

            List<int> cardIdList = new List<int>();
            cardIdList.AddRange(cardIds);
            cardIdList.Sort(cardSorter);
            return cardIdList;
        }

        /// <summary>
        /// The count badge is always shown, carrying the owned or missing copy count passed in.
        /// </summary>
        private FancyPanelCollectionCardFrameItem AddCardToPanel(int cardId, int cardCount, FancyPanelItemHolder cardPanel)
        {
            CardData cardData = CardDataProvider.GetCardData(cardId);
            Sprite cardSprite = CardSpriteCache.GetSprite(cardId);
            CollectionCardFrameViewConfiguration cardFrameConfig = CollectionCardFrameViewConfiguration.CreateFromCardData(cardData, cardSprite);
            cardFrameConfig.CountAmount = cardCount;
            cardFrameConfig.ShowCount = true;

            FancyPanelCollectionCardFrameItem cardItem = new FancyPanelCollectionCardFrameItem(cardFrameConfig, CardFramePooler, CardSize);
            cardPanel.AddItem(cardItem);

            return cardItem;
        }

        /// <summary>
        /// Recomputes ownership from the effective inventory and repeats every fill step, including
        /// a fresh pack sprite load.
        /// </summary>
        private void HandlePlayerInventoryUpdated()
        {
            DeckRecipeOwnership = DeckRecipeOwnershipCalculator.CalculateRecipeOwnership(GetEffectivePlayerCardInventory(), ActiveDeckRecipeDefinition);
            FillViewFromOwnershipData();
            FillCardPanelsFromOwnershipData();
        }

        /// <summary>
        /// The poolers call these two methods, so pooled headers and frames are hidden while unused
        /// and shown again when reused.
        /// </summary>
        private void HandleObjectSentToPool(RectTransform obj)
        {
            obj.gameObject.SetActive(false);
        }

        private void HandleObjectRevivedFromPool(RectTransform obj)
        {
            obj.gameObject.SetActive(true);
        }

        /// <summary>
        /// Owned ids come first, then unowned ids, so a partly owned card appears twice. A tap on
        /// the owned panel takes the first match and a tap on the unowned panel the last, so the
        /// overlay opens at the copy in the section that was tapped.
        /// </summary>
        private void HandleCardTapped(int cardId, bool isOwnedCard)
        {
            if (View.GetContext().ShownFrom == DeckRecipeInfoScreenShownFrom.Ftue)
            {
                return;
            }
            
            IEnumerable<int> sortedOwnedCards = GetSortedCardIdList(DeckRecipeOwnership.OwnedCards.Keys);
            IEnumerable<int> sortedUnownedCards = GetSortedCardIdList(DeckRecipeOwnership.UnownedCards.Keys);

            List<int> allCardsList = new List<int>();
            allCardsList.AddRange(sortedOwnedCards);
            allCardsList.AddRange(sortedUnownedCards);

            // For example, if card 7 is owned once out of two copies, it sits in both sections;
            // tapping it in the unowned panel starts the overlay at its later, unowned position.
            int initialTappedIndex = isOwnedCard ? allCardsList.FindIndex(arg => arg == cardId) : allCardsList.FindLastIndex(arg => arg == cardId);

            CardInspectionOverlayConfig config = new CardInspectionOverlayConfig();
            foreach (int otherCardId in allCardsList)
            {
                config.ItemsToBeViewed.Add(new InspectionItem(otherCardId));
            }
            config.InitiallyViewedItemIndex = initialTappedIndex;
            config.ShowCrafting = true;
            config.Wrapping = false;

            ShowCardInspectionOverlaySignal.Dispatch(config);
        }

        /// <summary>
        /// New markers are cleared only when the context asks for it, and only for this recipe,
        /// before the screen is popped by name.
        /// </summary>
        private void HandleBackButtonTapped()
        {
            if (View.GetContext().ClearNewMarkersOnExit)
            {
                NewCardDataForRecipeProvider.ClearNewCardDataForRecipe(View.GetContext().DeckRecipeId);
            }
         
            ScreenLoader.PopScreenByName("RecipeInfoScreen");
        }

        private void HandleUnownedHeroTapped()
        {
            CardInspectionOverlayConfig config = new CardInspectionOverlayConfig();
            config.ItemsToBeViewed.Add(new InspectionItem(ActiveDeckRecipeDefinition.Hero.name));
            config.ShowCrafting = true;
            config.Wrapping = false;
            config.LockUnownedHeroes = true;
            config.AllowHeroPurchase = true;

            ShowCardInspectionOverlaySignal.Dispatch(config);
        }

        /// <summary>
        /// Creates an empty deck tied to the recipe, selects and refreshes the deck selection, then
        /// leaves through the back path, which may also clear new markers.
        /// </summary>
        private void HandlePlayNowTapped()
        {
            PlayerDeck recipeDeck = RecipeDeckBuilder.CreateEmptyDeckAndAssociate(ActiveDeckRecipeDefinition);
            DeckSelectedSignal.Dispatch(recipeDeck.Id);
            RefreshDeckSelectionSignal.Dispatch();
            HandleBackButtonTapped();
        }
        
        /// <summary>
        /// The offer list is rebuilt at tap time, so it follows the current throttle state and
        /// acquisition methods.
        /// </summary>
        private void HandleBuyPackTapped()
        {
            MiniStoreRequestConfig miniStoreRequestConfig = new MiniStoreRequestConfig
            {
                TitleLocalizationKey = View.MiniStoreTitleLocKey,
                GameCurrencyConsumedSource = CopernicusGameCurrencySource.DeckRecipe,
                OfferIds = GetValidPackOfferIds()
            };
            
            ShowMiniStoreSignal.Dispatch(miniStoreRequestConfig);
        }

        /// <summary>
        /// Network status is checked here and again when the purchase is confirmed, because it can
        /// change while the dialog is open.
        /// </summary>
        private void HandleBuyRemainingCardsTapped()
        {
            if (NimbleNetwork.IsNetworkStatusOk())
            {
                ShowDeckPurchaseConfirmationDialog();
            }
            else
            {
                ShowInternetRequiredMessageBox();
            }
        }

        /// <summary>
        /// The button texts are passed as keys, while the message is built already localized, so it
        /// is flagged to skip translation.
        /// </summary>
        private void ShowDeckPurchaseConfirmationDialog()
        {
            GenericYesNoMessageBoxParameters parameters = new GenericYesNoMessageBoxParameters
            {
                NoButtonText = "PURCHASE_WITH_GEMS_CANCEL_BTN",
                YesButtonText = "DECK_RECIPE_INFO_BUYOUT_CONFIRMATION_BUTTON",
                OnYesButtonTapped = DoDeckPurchaseConfirmationWithNetworkPreCheck,
                MessageText = GeneratePurchaseDeckDialogText(),
                MessageTextIsAlreadyLocalized = true
            };

            ShowGenericYesNoMessageBoxSignal.Dispatch(parameters);
        }

        private string GeneratePurchaseDeckDialogText()
        {
            string message = LocalizationMapper.TranslateString("DECK_RECIPE_INFO_BUYOUT_CONFIRMATION");
            // The unowned count and the formatted gem price fill the message's two placeholders,
            // both taken from the current ownership snapshot.
            return string.Format(message, DeckRecipeOwnership.TotalUnownedCardCount, GetPurchaseDeckCostString());
        }

        private void ShowInternetRequiredMessageBox()
        {
            ShowGenericErrorMessageBoxSignal.Dispatch(new GenericErrorMessageBoxParameters
            {
                MessageText = "INTERNET_REQUIRED_TO_USE_FEATURE"
            });
        }

        /// <summary>
        /// Dispatches the recipe id with the ownership snapshot as it is at confirmation time,
        /// which may differ from when the dialog opened.
        /// </summary>
        private void DoDeckPurchaseConfirmationWithNetworkPreCheck()
        {
            if (NimbleNetwork.IsNetworkStatusOk())
            {
                PurchaseDeckRecipeSignal.Dispatch(View.GetContext().DeckRecipeId, DeckRecipeOwnership);
            }
            else
            {
                ShowInternetRequiredMessageBox();
            }
        }

        /// <summary>
        /// The limit check comes first, so no deck is created or saved at the limit. The deck is
        /// built from the real inventory's owned recipe cards, named, saved, and then the editor is
        /// opened on it after this screen is popped.
        /// </summary>
        private void HandleCreateCustomDeckTapped()
        {
            if (CustomDeckLimitEnforcer.IsAtCustomDeckLimit())
            {
                CustomDeckLimitEnforcer.ShowAtCustomDeckLimitMessage();
                return;
            }

            DeckData deckData = DeckRecipeDeckCreator.CreateDeckDataFromOwnedCards(PlayerInventoryHolder.GetLocalPlayerInventory(), ActiveDeckRecipeDefinition);
            PlayerDeck playerDeck = PlayerDeckProvider.CreateNewCustomDeck(ActiveDeckRecipeDefinition.Hero.name);
            playerDeck.Cards = deckData.MainDeckCardIds;
            playerDeck.Name = PlayerDeckProvider.GetNextAvailableDeckName(CreateDeckNameFormatStringForRecipe(ActiveDeckRecipeDefinition), 2);
            PlayerDeckProvider.PersistChanges();

            ScreenLoader.PopScreenByName("RecipeInfoScreen");
            ShowDeckEditorForPlayerDeckSignal.Dispatch(playerDeck.Id);
        }

        /// <summary>
        /// The doubled braces survive Format as a literal placeholder; a title translating to
        /// "Fire" gives "Fire #{0}", which GetNextAvailableDeckName fills in along with the 2
        /// passed to it.
        /// </summary>
        private string CreateDeckNameFormatStringForRecipe(DeckRecipeDefinition recipe)
        {
            string deckName = LocalizationMapper.TranslateString(recipe.TitleLocKey);
            return string.Format("{0} #{{0}}", deckName);
        }
    }

    /// <summary>
    /// Header view for a recipe card section; each text setter is optional and skipped when
    /// unassigned, and hiding deactivates the whole GameObject.
    /// </summary>
    public class DeckRecipeListHeaderView : MonoBehaviour
    {
        public LocalizedTextSetter HeaderText;
        public LocalizedTextSetter RightAlignedText;

        public void SetHeaderText(string headerText)
        {
            if (HeaderText != null)
            {
                HeaderText.SetText(headerText);
            }
        }

        public void SetHidden(bool isHidden)
        {
            gameObject.SetActive(!isHidden);
        }

        public void SetRightAlignedText(string headerText)
        {
            if (RightAlignedText != null)
            {
                RightAlignedText.SetText(headerText);
            }
        }
    }

    /// <summary>
    /// Pushes all three header values onto the view each time; hidden headers still receive their
    /// texts.
    /// </summary>
    public class DeckRecipeListHeaderAdapter : ViewDataAdapter<DeckRecipeListHeaderView, DeckRecipeListHeaderData>
    {
        public void Apply(DeckRecipeListHeaderView view, ref DeckRecipeListHeaderData data)
        {
            view.SetHidden(data.Hidden);
            view.SetHeaderText(data.HeaderText);
            view.SetRightAlignedText(data.RightAlignedText);
        }
    }

    /// <summary>
    /// Pairs the header view, its data and its adapter for the scroll rect's pooled items; it adds
    /// no behaviour of its own.
    /// </summary>
    public class FancyPanelDeckRecipeHeaderItem : FancyPanelPooledItemFromAdapter<DeckRecipeListHeaderView, DeckRecipeListHeaderData, DeckRecipeListHeaderAdapter>
    {
        public FancyPanelDeckRecipeHeaderItem(DeckRecipeListHeaderData data, FancyPanelItemPool pool) : base(data, pool)
        {
        }
    }
}
