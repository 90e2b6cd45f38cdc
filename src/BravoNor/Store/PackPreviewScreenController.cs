/*
 * Fills a pack preview screen from a PackPreviewPresentation and handles taps on its items. Setup
 * must run first: it stores the view and presentation, builds the card pool, and records every
 * card as unowned in the shared count holder and every hero in a list. LoadResources then loads
 * card sprites asynchronously and, once they arrive, adds card frames and hero icons group by
 * group, sorts them, and subscribes to card taps. A tap builds a list of all heroes followed by
 * all cards and opens the inspection overlay at the tapped item.
 */
using System.Collections.Generic;
using BravoNor.CardInspection;
using BravoNor.Common;
using BravoNor.Core.Utilities;
using BravoNor.DeckEditor;
using BravoNor.UI;
using BravoNor.Utilities;
using UnityEngine;

namespace BravoNor.Store
{
    public class PackPreviewScreenController
    {
        [Inject] public ResourceLoader ResourceLoader { private get; set; }
        [Inject] public CardDataProvider CardDataProvider { private get; set; }
        [Inject] public CardScreenCardCountHolder CardCounts { private get; set; }
        [Inject] public ShowCardInspectionOverlaySignal ShowCardInspectionOverlaySignal { private get; set; }
        [Inject] public LocalizationMapper LocalizationMapper { private get; set; }
        [Inject] public AutoGUISoundEventGenerator AutoGUISoundEventGenerator { private get; set; }

        private PackPreviewScreenView PackPreviewScreenView;
        private PackPreviewPanelView PackPreviewPanelView;
        private PackPreviewPresentation PresentationConfig;

        private CollectionCardFrameViewPool CardPool;
        private DeckEditorCardSpriteCache CardSpriteCache;

        /// <summary>
        /// Maps each added card frame back to its card ID, because group views return only handles.
        /// Tap handling and building the inspection list depend on it.
        /// </summary>
        private readonly Dictionary<FancyPanelItemHandle, int> CardHandleToCardId = new Dictionary<FancyPanelItemHandle, int>();
        private readonly List<CardCollectionHeroIconView> AddedHeroIconViews = new List<CardCollectionHeroIconView>();
        /// <summary>
        /// Hero IDs in the order they were collected. The inspection list always places them before
        /// the cards.
        /// </summary>
        private readonly List<string> HeroIds = new List<string>();

        /// <summary>
        /// Order matters: the panel gets the presentation and pool before sprites are loaded, and
        /// the card counts filled here decide which sprites LoadResources requests.
        /// </summary>
        public void Setup(PackPreviewScreenView screenView, PackPreviewPresentation presentationConfig)
        {
            PackPreviewScreenView = screenView;
            // The cast goes through object, so it fails at runtime unless the screen's panel
            // manager really is a PackPreviewPanelView.
            PackPreviewPanelView = (PackPreviewPanelView)(object)screenView.CardScreenPanelManager;
            PresentationConfig = presentationConfig;

            CardPool = new CollectionCardFrameViewPool(PackPreviewScreenView.CardFramePrefab.gameObject,
                PackPreviewScreenView.UnusedCardHolderGameObject);
            PackPreviewPanelView.SetPresentation(presentationConfig);
            PackPreviewPanelView.SetupView(CardPool);

            CardSpriteCache = new DeckEditorCardSpriteCache(ResourceLoader, CardDataProvider);
            FillCardAndHeroCountsFromPackPreviewConfig(CardCounts, HeroIds, presentationConfig);
        }

        /// <summary>
        /// Include flattens every group into one set with a count of 1 per card, so each card type
        /// is registered once as unowned, however many copies the groups show.
        /// </summary>
        private static void FillCardAndHeroCountsFromPackPreviewConfig(CardScreenCardCountHolder cardCounts,
            List<string> heroIds, PackPreviewPresentation packPreviewPresentation)
        {
            HeroesAndOrCards allContents = new HeroesAndOrCards();
            foreach (var previewGroup in packPreviewPresentation.Groups)
            {
                allContents.Include(previewGroup.Contents);
            }

            foreach (var cardPair in allContents.CardIds)
            {
                cardCounts.AddCard(cardPair.Key, CardLocation.Unowned, 1);
            }

            foreach (string heroId in allContents.HeroIds)
            {
                heroIds.Add(heroId);
            }
        }

        /// <summary>
        /// onDone runs only after the sprites are loaded and the view is filled, because
        /// FillWithItems reads sprites from the cache.
        /// </summary>
        public void LoadResources(System.Action onDone)
        {
            CardSpriteCache.LoadSpritesAsync(CardCounts.GetCardTypes(CardLocation.Unowned),
                delegate
                {
                    FillWithItems();
                    onDone();
                });
        }

        protected DeckEditorCardSorter GetCardSorterForLocation(CardLocation location)
        {
            List<DeckEditorCardSorter.SortInstruction> sortInstructions =
                PackPreviewScreenView.GetCardSortOrderForLocation(location);
            return new DeckEditorCardSorter(CardDataProvider, LocalizationMapper, sortInstructions);
        }

        /// <summary>
        /// Indexes card and hero group views by the presentation's group index, so both view lists
        /// must have at least as many entries as Groups, in the same order, or the lookups throw.
        /// </summary>
        private void FillWithItems()
        {
            List<CardGroupView> cardGroupViews = PackPreviewPanelView.GetCardGroupViews(CardLocation.Unowned);
            List<CardCollectionHeroGroupView> heroGroupViews = PackPreviewPanelView.GetHeroGroupViews();
            for (int i = 0; i < PresentationConfig.Groups.Count; i++)
            {
                PackPreviewPresentation.PreviewGroup group = PresentationConfig.Groups[i];
                CardGroupView cardGroupView = cardGroupViews[i];
                CardCollectionHeroGroupView heroGroupView = heroGroupViews[i];

                foreach (var cardIdCountPair in group.Contents.CardIds)
                {
                    int cardId = cardIdCountPair.Key;
                    // One frame is added per copy, so a card with a count of 2 in a guaranteed
                    // group appears twice.
                    for (int j = 0; j < cardIdCountPair.Value; ++j)
                    {
                        CollectionCardFrameViewConfiguration configuration = CreateViewConfigForCardData(cardId);
                        FancyPanelItemHandle cardHandle = cardGroupView.AddCard(configuration, cardId);
                        // Each copy gets its own handle, and all of them map to the same card ID.
                        CardHandleToCardId[cardHandle] = cardId;
                    }
                }

                foreach (var heroId in group.Contents.HeroIds)
                {
                    CardCollectionHeroIconView heroIconView = heroGroupView.AddNewHeroIconToOpenRow();
                    heroIconView.SetHeroIcon(heroId);
                    heroIconView.SnapShow();
                    // Copying into a local gives each tap delegate its own hero ID.
                    string localHeroId = heroId;
                    heroIconView.OnTappedSignal.AddListener(delegate(){HandleHeroTapped(localHeroId);});
                    // The sound generator may be absent, as it is when the test controller builds
                    // this class by hand.
                    if (AutoGUISoundEventGenerator != null)
                    {
                        AutoGUISoundEventGenerator.AddHandlersForGameObjectsInHierarchy(heroIconView.gameObject, "HeroIcon");
                    }
                }
            }

            // Sorting runs after every group is filled, so the later inspection list follows the
            // sorted on-screen order.
            PackPreviewPanelView.SortGroupsInLocation(CardLocation.Unowned, GetCardSorterForLocation(CardLocation.Unowned));
            
            PackPreviewPanelView.OnCardTappedSignal.AddListener(HandleCardTapped);
        }

        private CollectionCardFrameViewConfiguration CreateViewConfigForCardData(int cardId)
        {
            CardData cardData = CardDataProvider.GetCardData(cardId);
            Sprite cardSprite = CardSpriteCache.GetSprite(cardId);
            return CollectionCardFrameViewConfiguration.CreateFromCardData(cardData, cardSprite);
        }

        /// <summary>
        /// Chooses the index of the last matching card item, or 0 if none matches. Example: with
        /// heroes [h1] and cards [10, 10, 11], tapping either copy of 10 opens at index 2.
        /// </summary>
        private void HandleCardTapped(FancyPanelItemHandle cardHandle)
        {
            int cardId = CardHandleToCardId[cardHandle];
            List<InspectionItem> itemList = GenerateInspectionItemList();
            int index = 0;
            for (int i = 0; i < itemList.Count; ++i)
            {
                InspectionItem inspectionItem = itemList[i];
                if (inspectionItem.IsCard() && inspectionItem.CardId == cardId)
                {
                    index = i;
                }
            }

            ShowCardInspectionOverlaySignal.Dispatch(new CardInspectionOverlayConfig
            {
                ItemsToBeViewed = itemList,
                InitiallyViewedItemIndex = index,
                ShowCrafting = true,
                Wrapping = false
            });

        }

        /// <summary>
        /// Same selection as card taps, but matching on hero ID, so heroes, which come first in the
        /// list, open at their own position.
        /// </summary>
        private void HandleHeroTapped(string heroId)
        {
            List<InspectionItem> itemList = GenerateInspectionItemList();

            int index = 0;
            for (int i = 0; i < itemList.Count; ++i)
            {
                InspectionItem inspectionItem = itemList[i];
                if (inspectionItem.IsHero() && inspectionItem.HeroId == heroId)
                {
                    index = i;
                }
            }

            ShowCardInspectionOverlaySignal.Dispatch(new CardInspectionOverlayConfig
            {
                ItemsToBeViewed = itemList,
                InitiallyViewedItemIndex = index,
                ShowCrafting = true,
                Wrapping = false
            });
        }

        /// <summary>
        /// The list is rebuilt on every tap from the group views' current card order. Each handle
        /// must exist in CardHandleToCardId, or the lookup throws KeyNotFoundException.
        /// </summary>
        private List<InspectionItem> GenerateInspectionItemList()
        {
            List<InspectionItem> items = new List<InspectionItem>();
            foreach (string heroId in HeroIds)
            {
                items.Add(new InspectionItem(heroId));
            }

            List<CardGroupView> unownedPackGroups = PackPreviewScreenView.CardScreenPanelManager.GetCardGroupViews(CardLocation.Unowned);
            for (int iGroup = 0; iGroup < unownedPackGroups.Count; ++iGroup)
            {
                CardGroupView unownedPackGroup = unownedPackGroups[iGroup];
                int count = unownedPackGroup.GetCardCount();
                for (int iCard = 0; iCard < count; ++iCard)
                {
                    FancyPanelItemHandle handle = unownedPackGroup.GetCardHandleByIndex(iCard);
                    int cardId = CardHandleToCardId[handle];
                    items.Add(new InspectionItem(cardId));
                }
            }

            return items;
        }
    }
}
