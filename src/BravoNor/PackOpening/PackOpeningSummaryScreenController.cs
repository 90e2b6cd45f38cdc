/*
 * Turns the rewards listed in a pack-opening config into a summary panel of cards, heroes, hero
 * shards and deck recipe progress, then plays a timed reveal of those entries. The entries are
 * laid out either one group per pack or by rarity, depending on the flag passed to Setup. Callers
 * must run Setup first, then LoadResources, which waits for card sprites before filling the panel.
 * PrepareRevealPresentation and StartRevealPresentation come last. The fill methods record
 * handles, widgets and ids in the controller's dictionaries, and the reveal steps read them back
 * later. Tapping a card, hero or recipe pauses the sequencer, and HandleFocused resumes it.
 */
using System;
using System.Collections.Generic;
using BravoNor;
using BravoNor.CardInspection;
using BravoNor.Common;
using BravoNor.Core.Utilities;
using BravoNor.DeckEditor;
using BravoNor.DeckRecipes;
using BravoNor.DeckSelector;
using BravoNor.Engine.Components;
using BravoNor.Engine.Data;
using BravoNor.Game;
using BravoNor.Inventory;
using BravoNor.PackOpening;
using BravoNor.UI;
using BravoNor.Utilities;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;
using CardData = BravoNor.Core.Utilities.CardData;
using Object = UnityEngine.Object;

namespace BravoNor.PackOpening
{
    /// <summary>
    /// Drives the panel view handed to Setup and keeps no view of its own. Its dictionaries and
    /// lists are only ever added to, with no clearing anywhere in the class, so each summary shown
    /// needs a fresh instance.
    /// </summary>
    public class PackOpeningSummaryScreenController
    {
        /// <summary>
        /// Each injected dependency has a public setter so the injector can assign it, and a
        /// private getter so only this controller reads it.
        /// </summary>
        [Inject]
        public ResourceLoader ResourceLoader { private get; set; }

        [Inject]
        public CardDataProvider CardDataProvider { private get; set; }

        /// <summary>
        /// Setup fills this holder from the config's card rewards. Its Owned card types decide
        /// which sprites get loaded and which cards appear in rarity mode, and its counts supply
        /// the duplicate totals.
        /// </summary>
        [Inject]
        public CardScreenCardCountHolder CardCounts { private get; set; }

        [Inject]
        public ShowCardInspectionOverlaySignal ShowCardInspectionOverlaySignal { private get; set; }

        [Inject]
        public ShowDeckRecipeInfoScreenSignal ShowDeckRecipeInfoScreenSignal { private get; set; }

        [Inject]
        public LocalizationMapper LocalizationMapper { private get; set; }

        /// <summary>
        /// Read only by CreateViewConfigForCardData, to decide whether a card frame shows the new
        /// marker.
        /// </summary>
        [Inject]
        public NewCardDataProvider NewCardDataProvider { private get; set; }

        [Inject]
        public GenericSoundSignal GenericSoundSignal { private get; set; }

        [Inject]
        public DeckRecipeProvider DeckRecipeProvider { private get; set; }

        [Inject]
        public FancyDeckWidgetDataFactory FancyDeckWidgetDataFactory { private get; set; }

        /// <summary>
        /// Every use of this generator is guarded by a null check, so the screen still builds and
        /// reveals when none is injected.
        /// </summary>
        [Inject]
        public AutoGUISoundEventGenerator AutoGUISoundEventGenerator { private get; set; }

        /// <summary>
        /// Must run before LoadResources and the reveal calls, because it creates the pools, sprite
        /// cache, counts and sequencer those calls rely on. The groupByPacks flag picks the panel
        /// layout here and is stored for the fill and sequence methods.
        /// </summary>
        public void Setup(PackOpeningSummaryScreenView screenView, PackOpeningSummaryPresentationConfig presentationConfig, PackOpeningScreenConfig packOpeningScreenConfig, bool groupByPacks)
        {
            this.PackOpeningSummaryScreenView = screenView;
            // The explicit cast throws InvalidCastException if the screen's panel manager is not a
            // PackOpeningSummaryPanelView, so the screen view must be built with that panel type.
            this.PackOpeningSummaryPanelView = (PackOpeningSummaryPanelView)this.PackOpeningSummaryScreenView.CardScreenPanelManager;
            this.PackOpeningScreenConfig = packOpeningScreenConfig;
            this.PresentationConfig = presentationConfig;
            this.GroupByPacks = groupByPacks;
            // Only the creation callback does work: each newly pooled deck widget gets the GUI
            // sound handlers. The other two callbacks are left empty.
            this.DeckWidgetPooler = new DelegateBasedFancyPanelPooler(this.PackOpeningSummaryPanelView.GetDeckWidgetPrefab().GetComponent<RectTransform>(), new Action<RectTransform>(this.ApplyAutoGuiOnDeckWidgetCreation), delegate(RectTransform arg)
            {
            }, delegate(RectTransform arg)
            {
            });
            // Hero shard widgets reuse the deck widget creation callback, so they get the same
            // sound tag on creation.
            this.HeroShardWidgetPooler = new DelegateBasedFancyPanelPooler(this.PackOpeningSummaryPanelView.GetHeroShardWidgetPrefab().GetComponent<RectTransform>(), new Action<RectTransform>(this.ApplyAutoGuiOnDeckWidgetCreation), delegate(RectTransform arg)
            {
            }, delegate(RectTransform arg)
            {
            });
            // Builds one card holder template: placeholder objects are removed, animation pieces
            // are disabled, and the holder is parked under the unused container without keeping
            // its world position.
            PackOpeningSummaryCardHolderView cardHolderView = UnityEngine.Object.Instantiate<PackOpeningSummaryCardHolderView>(this.PackOpeningSummaryPanelView.CardHolderOverridePrefab);
            cardHolderView.DestroyPlaceholderJunk();
            cardHolderView.DisableAnimationPieces();
            cardHolderView.transform.SetParent(this.PackOpeningSummaryScreenView.UnusedCardHolderGameObject.transform, false);
            // A single card frame is placed inside the template's attach point, so every holder
            // the pool produces from this template already carries a frame.
            GameObject cardFrameObject = Object.Instantiate<GameObject>(this.PackOpeningSummaryScreenView.CardFramePrefab.gameObject);
            cardFrameObject.transform.SetParent(cardHolderView.AttachPoint, false);
            // The pool receives the template object and the unused container to park its spare
            // holders in.
            this.CardPool = new CollectionCardFrameViewPool(cardHolderView.gameObject, this.PackOpeningSummaryScreenView.UnusedCardHolderGameObject);
            // The generic view setup runs before the layout-specific one, and both receive the
            // same card pool.
            this.PackOpeningSummaryPanelView.SetupView(this.CardPool);
            if (this.GroupByPacks)
            {
                this.PackOpeningSummaryPanelView.SetupViewForPackOrientedDisplay(this.CardPool, this.HeroShardWidgetPooler, this.DeckWidgetPooler, packOpeningScreenConfig);
            }
            else
            {
                this.PackOpeningSummaryPanelView.SetupViewForRarityOrientedDisplay(this.CardPool, this.HeroShardWidgetPooler, this.DeckWidgetPooler);
            }
            // The cache is created empty here. LoadResources fills it, and
            // CreateViewConfigForCardData reads from it.
            this.CardSpriteCache = new DeckEditorCardSpriteCache(this.ResourceLoader, this.CardDataProvider);
            // Three passes over the same config: card copies go into the injected count holder,
            // hero ids into a list in pack order, and shard quantities into both the per-pack and
            // the overall dictionaries.
            PackOpeningSummaryScreenController.FillCardCountsFromPackOpeningConfig(this.CardCounts, packOpeningScreenConfig);
            this.OpenedHeroes = PackOpeningSummaryScreenController.GetHeroListFromPackOpeningConfig(packOpeningScreenConfig);
            PackOpeningSummaryScreenController.FillHeroShardCountsFromPackOpeningConfig(packOpeningScreenConfig, this.OpenedHeroShardsPerPack, this.OpenedHeroShards);
            // The sequencer is attached to the screen view's game object. All reveal steps are
            // queued on it, and it is what the tap handlers pause.
            this.ActionSequencer = TimedActionSequencer.CreateNew(screenView.gameObject);
            this.ActionSequencer.MaxDeltaTime = 0.06666667f;
        }

        /// <summary>
        /// Adds one owned copy for every CARD reward. Repeats across packs accumulate: card id 42
        /// appearing in pack 0 and pack 2 ends with an owned count of 2.
        /// </summary>
        private static void FillCardCountsFromPackOpeningConfig(CardScreenCardCountHolder cardCounts, PackOpeningScreenConfig packOpeningScreenConfig)
        {
            foreach (PackOpeningScreenConfig.PackAndRewards packAndRewards in packOpeningScreenConfig.Packs)
            {
                foreach (PackOpeningScreenConfig.PackRewardDisplay packRewardDisplay in packAndRewards.Rewards)
                {
                    if (packRewardDisplay.Type.Equals(InventoryType.CARD))
                    {
                        // AssetId must be a decimal integer string; int.Parse throws
                        // FormatException otherwise and aborts Setup.
                        int num = int.Parse(packRewardDisplay.AssetId);
                        cardCounts.AddCard(num, CardLocation.Owned, 1);
                    }
                }
            }
        }

        /// <summary>
        /// Collects HERO reward ids in pack order and then reward order. Repeated ids are kept, so
        /// the same hero can appear twice in the list.
        /// </summary>
        private static List<string> GetHeroListFromPackOpeningConfig(PackOpeningScreenConfig packOpeningScreenConfig)
        {
            List<string> list = new List<string>();
            foreach (PackOpeningScreenConfig.PackAndRewards packAndRewards in packOpeningScreenConfig.Packs)
            {
                foreach (PackOpeningScreenConfig.PackRewardDisplay packRewardDisplay in packAndRewards.Rewards)
                {
                    if (packRewardDisplay.Type.Equals(InventoryType.HERO))
                    {
                        list.Add(packRewardDisplay.AssetId);
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Uses an index loop so each pack's position can serve as its key in the per-pack
        /// dictionary. FillGroupsWithCardsByPack uses the same position as the group index, which
        /// keeps shards aligned with their pack group.
        /// </summary>
        private static void FillHeroShardCountsFromPackOpeningConfig(PackOpeningScreenConfig packOpeningScreenConfig, Dictionary<int, Dictionary<Currency, int>> shardCountsPerPack, Dictionary<Currency, int> shardCounts)
        {
            for (int i = 0; i < packOpeningScreenConfig.Packs.Count; i++)
            {
                PackOpeningScreenConfig.PackAndRewards packAndRewards = packOpeningScreenConfig.Packs[i];
                foreach (PackOpeningScreenConfig.PackRewardDisplay packRewardDisplay in packAndRewards.Rewards)
                {
                    if (packRewardDisplay.Type.Equals(InventoryType.CURRENCY))
                    {
                        PackOpeningSummaryScreenController.FillHeroShardCountsFromPackRewards(shardCountsPerPack, shardCounts, i, packRewardDisplay);
                    }
                }
            }
        }

        /// <summary>
        /// The asset id is parsed as a Currency member name or number; Enum.Parse throws
        /// ArgumentException for anything else. Example: a pack 1 reward of quantity 5 adds 5 to
        /// that currency under key 1 of the per-pack dictionary and 5 to the overall total.
        /// </summary>
        private static void FillHeroShardCountsFromPackRewards(Dictionary<int, Dictionary<Currency, int>> shardCountsPerPack, Dictionary<Currency, int> shardCounts, int packIndex, PackOpeningScreenConfig.PackRewardDisplay reward)
        {
            Currency currencyKey = (Currency)((int)Enum.Parse(typeof(Currency), reward.AssetId));
            // A pack's inner dictionary is created on its first currency reward, so packs with no
            // currency rewards never get a key.
            if (!shardCountsPerPack.ContainsKey(packIndex))
            {
                shardCountsPerPack[packIndex] = new Dictionary<Currency, int>();
            }
            PackOpeningSummaryScreenController.AddShardCountsToDictionary(currencyKey, reward.Quantity, shardCountsPerPack[packIndex]);
            PackOpeningSummaryScreenController.AddShardCountsToDictionary(currencyKey, reward.Quantity, shardCounts);
        }

        /// <summary>
        /// A missing key starts at zero before the amount is added, so repeated rewards sum: gains
        /// of 3 and then 4 for one currency leave 7.
        /// </summary>
        private static void AddShardCountsToDictionary(Currency currencyKey, int amountGained, Dictionary<Currency, int> shardCounts)
        {
            if (!shardCounts.ContainsKey(currencyKey))
            {
                shardCounts[currencyKey] = 0;
            }
            shardCounts[currencyKey] += amountGained;
        }

        /// <summary>
        /// Loads sprites for every owned card id asynchronously. Only inside the completion
        /// callback are the cards, heroes, shards and recipes added, in that order, before onDone
        /// runs. The order matters because CreateViewConfigForCardData reads sprites from the
        /// cache.
        /// </summary>
        public void LoadResources(Action onDone)
        {
            this.CardSpriteCache.LoadSpritesAsync(this.CardCounts.GetCardTypes(CardLocation.Owned), delegate
            {
                this.FillWithCards();
                this.FillWithHeroes();
                this.FillWithHeroShards();
                this.FillWithRecipes();
                onDone();
            });
        }

        /// <summary>
        /// Adds every card frame, sorts each owned group with the view's sort order, then hides
        /// every frame so the reveal can show them one by one. A group left with no cards has its
        /// header deactivated.
        /// </summary>
        private void FillWithCards()
        {
            if (this.GroupByPacks)
            {
                this.FillGroupsWithCardsByPack();
            }
            else
            {
                this.FillGroupsWithCardsByRarity();
            }
            // Sorting runs only after all cards are in place, so it orders each group's full
            // contents.
            this.PackOpeningSummaryPanelView.SortGroupsInLocation(CardLocation.Owned, this.GetCardSorterForLocation(CardLocation.Owned));
            List<CardGroupView> cardGroupViews = this.PackOpeningSummaryPanelView.GetCardGroupViews(CardLocation.Owned);
            using (List<CardGroupView>.Enumerator enumerator = cardGroupViews.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    CardGroupView cardGroupView = enumerator.Current;
                    List<FancyPanelItemHandle> allCardHandles = cardGroupView.GetAllCardHandles();
                    using (List<FancyPanelItemHandle>.Enumerator enumerator2 = allCardHandles.GetEnumerator())
                    {
                        while (enumerator2.MoveNext())
                        {
                            FancyPanelItemHandle lockedHandle = enumerator2.Current;
                            cardGroupView.SetHidden(lockedHandle, true);
                        }
                    }
                    // In rarity mode this removes the header of any rarity with no cards. In pack
                    // mode it does the same for a pack that contained no card rewards.
                    if (allCardHandles.Count == 0)
                    {
                        FancyPanelItemHandle itemHandle = this.PackOpeningSummaryPanelView.GetHeaderPanelItemHandleForGroup(cardGroupView);
                        this.PackOpeningSummaryPanelView.SetChildActive(itemHandle, false);
                    }
                }
            }
        }

        /// <summary>
        /// Builds a sorter from the sort instructions the screen view supplies for the given
        /// location, using the card data and localization providers for comparison.
        /// </summary>
        protected DeckEditorCardSorter GetCardSorterForLocation(CardLocation location)
        {
            List<DeckEditorCardSorter.SortInstruction> cardSortOrderForLocation = this.PackOpeningSummaryScreenView.GetCardSortOrderForLocation(location);
            return new DeckEditorCardSorter(this.CardDataProvider, this.LocalizationMapper, cardSortOrderForLocation);
        }

        /// <summary>
        /// Adds one frame per distinct owned card id, placed in the group whose index is the card's
        /// rarity index. If that rarity's config skips extra-copy presentation, the full count is
        /// shown at once. Otherwise the frame starts at 1 with no count, and the reveal raises it
        /// copy by copy: 3 owned copies give 1, then 2, then 3.
        /// </summary>
        private void FillGroupsWithCardsByRarity()
        {
            foreach (int cardId in this.CardCounts.GetCardTypes(CardLocation.Owned))
            {
                CollectionCardFrameViewConfiguration newCardConfig = this.CreateViewConfigForCardData(cardId);
                // The rarity index is both the panel group index and the index into
                // RarityPresentationConfigs, so that list needs an entry for every index from 0 to
                // 5 that GetRarityIndex can return.
                int rarityIndex = this.GetRarityIndex(this.CardDataProvider.GetCardData(cardId));
                if (this.PresentationConfig.RarityPresentationConfigs[rarityIndex].SkipExtraCopyPresentation)
                {
                    newCardConfig.CountAmount = this.CardCounts.GetCardCount(cardId, CardLocation.Owned);
                    newCardConfig.ShowCount = true;
                }
                else
                {
                    newCardConfig.CountAmount = 1;
                    newCardConfig.ShowCount = false;
                }
                FancyPanelItemHandle cardHandle = this.PackOpeningSummaryPanelView.AddCardToLocation(cardId, newCardConfig, CardLocation.Owned, rarityIndex);
                CardGroupView cardGroupView = this.PackOpeningSummaryPanelView.GetCardGroupView(cardHandle);
                // Frames stay force-disabled until RevealCard turns that off.
                cardGroupView.SetForceDisabled(cardHandle, true);
                // This map from handle to card id is how reveal steps and card taps find the card
                // behind a frame.
                this.HandleToCardId[cardHandle] = cardId;
            }
        }

        /// <summary>
        /// Adds one frame per CARD reward in each pack, so a card that appears twice in one pack
        /// gets two frames. The group index is the pack's position. The count stays hidden because
        /// each frame stands for a single copy.
        /// </summary>
        private void FillGroupsWithCardsByPack()
        {
            for (int i = 0; i < this.PackOpeningScreenConfig.Packs.Count; i++)
            {
                PackOpeningScreenConfig.PackAndRewards packAndRewards = this.PackOpeningScreenConfig.Packs[i];
                foreach (PackOpeningScreenConfig.PackRewardDisplay packRewardDisplay in packAndRewards.Rewards)
                {
                    if (packRewardDisplay.Type.Equals(InventoryType.CARD))
                    {
                        int num = int.Parse(packRewardDisplay.AssetId);
                        CollectionCardFrameViewConfiguration collectionCardFrameViewConfiguration = this.CreateViewConfigForCardData(num);
                        collectionCardFrameViewConfiguration.ShowCount = false;
                        FancyPanelItemHandle fancyPanelItemHandle = this.PackOpeningSummaryPanelView.AddCardToLocation(num, collectionCardFrameViewConfiguration, CardLocation.Owned, i);
                        CardGroupView cardGroupView = this.PackOpeningSummaryPanelView.GetCardGroupView(fancyPanelItemHandle);
                        cardGroupView.SetForceDisabled(fancyPanelItemHandle, true);
                        this.HandleToCardId[fancyPanelItemHandle] = num;
                    }
                }
            }
        }

        /// <summary>
        /// Maps the card's rarity to a group and config index from 0 (R0) to 5 (Event). Any other
        /// rarity value throws ArgumentOutOfRangeException, which stops the fill.
        /// </summary>
        private int GetRarityIndex(CardData cardData)
        {
            switch ((RarityValue)cardData.Rarity)
            {
                case RarityValue.R1:
                    return 1;
                case RarityValue.R2:
                    return 2;
                case RarityValue.R3:
                    return 3;
                case RarityValue.R4:
                    return 4;
                case RarityValue.Event:
                    return 5;
                case RarityValue.R0:
                    return 0;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Builds a frame configuration from the card's data and its cached sprite. The new marker
        /// is shown only when the "collection" new-card info reports at least one new copy and also
        /// marks the card as brand new.
        /// </summary>
        private CollectionCardFrameViewConfiguration CreateViewConfigForCardData(int cardId)
        {
            CardData cardData = this.CardDataProvider.GetCardData(cardId);
            NewCardData newCardInfo = this.NewCardDataProvider.GetNewCardInfo("collection", cardId);
            bool showNewMarker = newCardInfo.NewCopies > 0 && newCardInfo.IsBrandNew;
            Sprite sprite = this.CardSpriteCache.GetSprite(cardId);
            CollectionCardFrameViewConfiguration result = CollectionCardFrameViewConfiguration.CreateFromCardData(cardData, sprite);
            result.ShowNewMarker = showNewMarker;
            return result;
        }

        /// <summary>
        /// Chooses between per-pack hero groups and a single hero group to match the card layout.
        /// </summary>
        private void FillWithHeroes()
        {
            if (this.GroupByPacks)
            {
                this.FillGroupsWithHeroesByPack();
            }
            else
            {
                this.FillSingleHeroGroupWithAllHeroes();
            }
        }

        /// <summary>
        /// Puts every opened hero into hero group 0 and wires each icon's tap to the inspection
        /// overlay. Icons are keyed by hero id, so a repeated id keeps only the icon added last.
        /// </summary>
        private void FillSingleHeroGroupWithAllHeroes()
        {
            foreach (string text in this.OpenedHeroes)
            {
                CardCollectionHeroIconView iconView = this.PackOpeningSummaryPanelView.AddHeroIcon(text, 0);
                // Each tap listener closes over its own copy of the hero id.
                string localHeroId = text;
                iconView.OnTappedSignal.AddListener(delegate
                {
                    this.HandleHeroTapped(localHeroId);
                });
                this.AddedHeroIconViews[text] = iconView;
                if (null != this.AutoGUISoundEventGenerator)
                {
                    this.AutoGUISoundEventGenerator.AddHandlersForGameObjectsInHierarchy(iconView.gameObject, "HeroIcon");
                }
            }
            // With no heroes, the hero header item is deactivated so no empty section shows.
            if (this.OpenedHeroes.Count == 0)
            {
                FancyPanelItemHandle itemHandle = this.PackOpeningSummaryPanelView.GetPanelItemHandleForHeroIconHeader();
                this.PackOpeningSummaryPanelView.SetChildActive(itemHandle, false);
            }
        }

        /// <summary>
        /// Adds each HERO reward to the hero group for its pack position. It also records the hero
        /// ids per pack, which SequenceRevealsByPack uses to reveal heroes right after that pack's
        /// cards.
        /// </summary>
        private void FillGroupsWithHeroesByPack()
        {
            for (int i = 0; i < this.PackOpeningScreenConfig.Packs.Count; i++)
            {
                PackOpeningScreenConfig.PackAndRewards packAndRewards = this.PackOpeningScreenConfig.Packs[i];
                foreach (PackOpeningScreenConfig.PackRewardDisplay packRewardDisplay in packAndRewards.Rewards)
                {
                    if (packRewardDisplay.Type.Equals(InventoryType.HERO))
                    {
                        string text = packRewardDisplay.AssetId;
                        CardCollectionHeroIconView cardCollectionHeroIconView = this.PackOpeningSummaryPanelView.AddHeroIcon(text, i);
                        string localHeroId = text;
                        cardCollectionHeroIconView.OnTappedSignal.AddListener(delegate
                        {
                            this.HandleHeroTapped(localHeroId);
                        });
                        if (!this.OpenedHeroesByPack.ContainsKey(i))
                        {
                            this.OpenedHeroesByPack[i] = new List<string>();
                        }
                        this.OpenedHeroesByPack[i].Add(text);
                        this.AddedHeroIconViews[text] = cardCollectionHeroIconView;
                        if (null != this.AutoGUISoundEventGenerator)
                        {
                            this.AutoGUISoundEventGenerator.AddHandlersForGameObjectsInHierarchy(cardCollectionHeroIconView.gameObject, "HeroIcon");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// In pack mode, one shard widget is made per currency in each pack, tagged with its pack
        /// index and added to that pack's group, and the method returns before the overall pass. In
        /// rarity mode, one widget per currency carries the summed total and goes into the shard
        /// group. Both paths record each widget in HeroShardViews and its handle map, and the
        /// reveal steps read those.
        /// </summary>
        private void FillWithHeroShards()
        {
            if (this.GroupByPacks)
            {
                using (Dictionary<int, Dictionary<Currency, int>>.Enumerator enumerator = this.OpenedHeroShardsPerPack.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        KeyValuePair<int, Dictionary<Currency, int>> keyValuePair = enumerator.Current;
                        Dictionary<Currency, int> shardCounts = keyValuePair.Value;
                        int packIndex = keyValuePair.Key;
                        using (Dictionary<Currency, int>.Enumerator enumerator2 = shardCounts.GetEnumerator())
                        {
                            while (enumerator2.MoveNext())
                            {
                                KeyValuePair<Currency, int> keyValuePair2 = enumerator2.Current;
                                // PackIndex lets SequenceRevealsByPack match this widget to the
                                // pack group it belongs to.
                                FancyHeroShardWidgetItem fancyHeroShardWidgetItem = this.PackOpeningSummaryPanelView.CreateHeroShardItem(new FancyHeroShardWidgetData
                                {
                                    HeroShardId = keyValuePair2.Key,
                                    Count = keyValuePair2.Value,
                                    PackIndex = packIndex
                                });
                                this.HeroShardViews.Add(fancyHeroShardWidgetItem);
                                FancyPanelItemHandle value = this.PackOpeningSummaryPanelView.AddHeroShardItemToPackGroup(fancyHeroShardWidgetItem, CardLocation.Owned, packIndex);
                                this.HeroShardViewToItemHandle[fancyHeroShardWidgetItem] = value;
                            }
                            // Moves on to the next pack once all of this pack's currencies have
                            // widgets.
                            continue;
                        }
                    }
                    // Leaves once every pack is done, so the overall-total pass below runs only in
                    // rarity mode.
                    return;
                }
            }
            // In rarity mode PackIndex is left at its default, because shards are revealed as
            // their own section there.
            foreach (KeyValuePair<Currency, int> keyValuePair3 in this.OpenedHeroShards)
            {
                FancyHeroShardWidgetItem fancyHeroShardWidgetItem2 = this.PackOpeningSummaryPanelView.CreateHeroShardItem(new FancyHeroShardWidgetData
                {
                    HeroShardId = keyValuePair3.Key,
                    Count = keyValuePair3.Value
                });
                this.HeroShardViews.Add(fancyHeroShardWidgetItem2);
                FancyPanelItemHandle value2 = this.PackOpeningSummaryPanelView.AddHeroShardItem(fancyHeroShardWidgetItem2);
                this.HeroShardViewToItemHandle[fancyHeroShardWidgetItem2] = value2;
            }
        }

        /// <summary>
        /// A null progression list adds no recipe widgets, which also leaves the recipe reveal
        /// section empty. For each progression, the recipe definition is looked up, turned into
        /// hidden widget data, added to the panel, and the progression is stored for the tap
        /// handler.
        /// </summary>
        private void FillWithRecipes()
        {
            List<PackOpeningScreenConfig.RecipeProgression> recipeProgressions = this.PackOpeningScreenConfig.RecipeProgressions;
            if (recipeProgressions == null)
            {
                return;
            }
            foreach (PackOpeningScreenConfig.RecipeProgression recipeProgression in recipeProgressions)
            {
                string recipeId = recipeProgression.RecipeId;
                DeckRecipeDefinition recipeData = this.DeckRecipeProvider.TryFindDeckRecipe(recipeId);
                FancyDeckWidgetData data = this.CreateDeckWidgetDataForRecipe(recipeData, recipeProgression);
                this.AddDeckWidgetToPanel(data, recipeId);
                this.DeckRecipeIdToProgression[recipeId] = recipeProgression;
            }
        }

        /// <summary>
        /// The widget starts at the recipe's original lock state and progress and is hidden.
        /// RevealDeckRecipe unhides it, and AnimateDeckRecipeBar later moves the bar to the final
        /// amount.
        /// </summary>
        private FancyDeckWidgetData CreateDeckWidgetDataForRecipe(DeckRecipeDefinition recipeData, PackOpeningScreenConfig.RecipeProgression recipeProgression)
        {
            FancyDeckWidgetAssets deckWidgetAssets = this.PackOpeningSummaryPanelView.GetDeckRecipeGroupView().DeckWidgetAssets;
            FancyDeckWidgetData fancyDeckWidgetData = this.FancyDeckWidgetDataFactory.CreateDataForRecipeDeck(recipeData, deckWidgetAssets);
            fancyDeckWidgetData.IsLocked = recipeProgression.OriginalLockedState;
            fancyDeckWidgetData.RecipeProgress = recipeProgression.OriginalProgressionAmount;
            fancyDeckWidgetData.IsHidden = true;
            return fancyDeckWidgetData;
        }

        /// <summary>
        /// Both a tap and a long press open the recipe info screen. The item and its panel handle
        /// are stored by recipe id for the reveal and animation steps.
        /// </summary>
        private void AddDeckWidgetToPanel(FancyDeckWidgetData newData, string recipeId)
        {
            FancyDeckWidgetItem fancyDeckWidgetItem = this.PackOpeningSummaryPanelView.CreateDeckWidgetItem(newData);
            fancyDeckWidgetItem.OnWidgetTappedSignal.AddListener(delegate
            {
                this.HandleDeckRecipeTapped(recipeId);
            });
            fancyDeckWidgetItem.OnWidgetLongPressSignal.AddListener(delegate
            {
                this.HandleDeckRecipeTapped(recipeId);
            });
            this.DeckRecipeIdToItem[recipeId] = fancyDeckWidgetItem;
            FancyPanelItemHandle value = this.PackOpeningSummaryPanelView.AddDeckWidgetItem(fancyDeckWidgetItem);
            this.DeckRecipeIdToHandle[recipeId] = value;
        }

        /// <summary>
        /// Creation callback shared by both widget poolers. It attaches sound handlers under the
        /// "PackOpeningScreen" tag when a generator is present.
        /// </summary>
        private void ApplyAutoGuiOnDeckWidgetCreation(RectTransform newDeckWidget)
        {
            if (null != this.AutoGUISoundEventGenerator)
            {
                this.AutoGUISoundEventGenerator.AddHandlersForGameObjectsInHierarchy(newDeckWidget.gameObject, "PackOpeningScreen");
            }
        }

        /// <summary>
        /// Scrolling stays off until OnRevealPresentationComplete turns it back on, so the user
        /// cannot scroll away while the reveal moves the focus.
        /// </summary>
        public void PrepareRevealPresentation()
        {
            this.PackOpeningSummaryPanelView.SetScrollRectInteractionEnabled(false);
        }

        /// <summary>
        /// Plays the summary sound and only now starts listening for card taps. It then queues the
        /// whole reveal and starts the sequencer.
        /// </summary>
        public void StartRevealPresentation(Action onDone)
        {
            this.GenericSoundSignal.Dispatch(GenericSoundData.GetInstance(this.PresentationConfig.SummaryShownAudioTrigger));
            this.PackOpeningSummaryPanelView.OnCardTappedSignal.AddListener(new Action<FancyPanelItemHandle>(this.HandleCardTapped));
            this.BuildRevealSequence(onDone);
            this.ActionSequencer.StartSequence();
        }

        /// <summary>
        /// Clears any earlier steps, then queues the sections. Steps added through the builder run
        /// in the order they were added. Pack mode reveals each pack's cards, then its shards, then
        /// its heroes. Rarity mode reveals all cards by rarity, then heroes, then shards. Both
        /// modes then add recipe progress, wait one second and finish.
        /// </summary>
        private void BuildRevealSequence(Action onDone)
        {
            this.ActionSequencer.Clear();
            TimedActionSequenceBuilder builder = new TimedActionSequenceBuilder(this.ActionSequencer);
            List<CardGroupView> ownedCardGroupViews = this.PackOpeningSummaryPanelView.GetCardGroupViews(CardLocation.Owned);
            if (this.GroupByPacks)
            {
                this.SequenceRevealsByPack(builder, ownedCardGroupViews);
            }
            else
            {
                this.SequenceCardGroupRevealsByRarity(builder, ownedCardGroupViews);
                this.SequenceHeroIconReveals(builder);
                this.SequenceHeroShardReveals(builder);
            }
            this.SequenceDeckRecipeProgressions(builder);
            builder.Wait(1f);
            builder.Do(delegate
            {
                this.OnRevealPresentationComplete(onDone);
            });
        }

        /// <summary>
        /// Each pack group that holds at least one card focuses its first card, shows its header,
        /// and reveals its cards, then the shards and heroes recorded for that pack. Header timings
        /// always come from rarity config 0. Each card uses its own rarity's timings with no
        /// extra-copy steps, since every copy already has its own frame. groupNum is compared with
        /// the PackIndex values and OpenedHeroesByPack keys, which were filled using pack
        /// positions.
        /// </summary>
        private void SequenceRevealsByPack(TimedActionSequenceBuilder sequenceBuilder, List<CardGroupView> packGroupViews)
        {
            for (int groupNum = 0; groupNum < packGroupViews.Count; groupNum++)
            {
                CardGroupView groupView = packGroupViews[groupNum];
                CardCollectionHeaderWithIntroView packHeader = this.PackOpeningSummaryPanelView.GetHeaderForGroup(groupView);
                List<FancyPanelItemHandle> cardHandles = groupView.GetAllCardHandles();
                if (cardHandles.Count != 0)
                {
                    FancyPanelItemHandle firstViewId = cardHandles[0];
                    PackOpeningRarityPresentationConfig presentationConfig = this.PresentationConfig.RarityPresentationConfigs[0];
                    sequenceBuilder.Wait(presentationConfig.HeaderRevealDelay);
                    sequenceBuilder.Do(delegate
                    {
                        this.PackOpeningSummaryScreenView.CardScreenPanelManager.FocusOnCard(firstViewId, true);
                    });
                    sequenceBuilder.Do(delegate
                    {
                        packHeader.Show();
                    });
                    sequenceBuilder.Wait(presentationConfig.HeaderRevealAnimLength);
                    foreach (FancyPanelItemHandle cardHandle in cardHandles)
                    {
                        // Uses the map from handle to card id filled while the cards were added. A
                        // handle missing from it would throw KeyNotFoundException while the
                        // sequence is being built.
                        int cardId = this.HandleToCardId[cardHandle];
                        CardData cardData = this.CardDataProvider.GetCardData(cardId);
                        int rarityIndex = this.GetRarityIndex(cardData);
                        this.SequenceCardReveal(sequenceBuilder, cardHandle, 0, rarityIndex);
                    }
                    using (List<FancyHeroShardWidgetItem>.Enumerator enumerator2 = this.HeroShardViews.GetEnumerator())
                    {
                        while (enumerator2.MoveNext())
                        {
                            FancyHeroShardWidgetItem heroShardView = enumerator2.Current;
                            if (heroShardView.Data.PackIndex == groupNum)
                            {
                                this.SequenceSingleHeroShardReveal(heroShardView, sequenceBuilder);
                            }
                        }
                    }
                    if (this.OpenedHeroesByPack.ContainsKey(groupNum))
                    {
                        List<string> heroIdsInPack = this.OpenedHeroesByPack[groupNum];
                        foreach (string heroId in heroIdsInPack)
                        {
                            this.SequenceHeroIconReveal(sequenceBuilder, heroId);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Assumes a group's position in the list equals its rarity index, because that position
        /// selects the presentation config. For each group with cards, the first card is focused,
        /// the header shown, then each card revealed with owned count minus one extra-copy steps
        /// unless the config skips them. Example: 3 owned copies give 2 extra steps.
        /// </summary>
        private void SequenceCardGroupRevealsByRarity(TimedActionSequenceBuilder sequenceBuilder, List<CardGroupView> rarityGroupViews)
        {
            for (int rarityIdx = 0; rarityIdx < rarityGroupViews.Count; rarityIdx++)
            {
                CardGroupView groupView = rarityGroupViews[rarityIdx];
                CardCollectionHeaderWithIntroView rarityHeader = this.PackOpeningSummaryPanelView.GetHeaderForGroup(groupView);
                PackOpeningRarityPresentationConfig presentationConfig = this.PresentationConfig.RarityPresentationConfigs[rarityIdx];
                List<FancyPanelItemHandle> cardHandles = groupView.GetAllCardHandles();
                if (cardHandles.Count != 0)
                {
                    FancyPanelItemHandle firstViewId = cardHandles[0];
                    sequenceBuilder.Wait(presentationConfig.HeaderRevealDelay);
                    sequenceBuilder.Do(delegate
                    {
                        this.PackOpeningSummaryScreenView.CardScreenPanelManager.FocusOnCard(firstViewId, true);
                    });
                    sequenceBuilder.Do(delegate
                    {
                        rarityHeader.Show();
                    });
                    sequenceBuilder.Wait(presentationConfig.HeaderRevealAnimLength);
                    foreach (FancyPanelItemHandle cardHandle in cardHandles)
                    {
                        int extraCopies = 0;
                        if (!presentationConfig.SkipExtraCopyPresentation)
                        {
                            int ownedCount = this.CardCounts.GetCardCount(this.HandleToCardId[cardHandle], CardLocation.Owned);
                            extraCopies = ownedCount - 1;
                        }
                        this.SequenceCardReveal(sequenceBuilder, cardHandle, extraCopies, rarityIdx);
                    }
                }
            }
        }

        /// <summary>
        /// Queues one first reveal and then one step per extra copy, and flags the last animation.
        /// With 2 extra copies there are 3 animations: the first is not final, the loop then queues
        /// a non-final and a final one. With 0 extra copies the first reveal is final and the loop
        /// does not run.
        /// </summary>
        private void SequenceCardReveal(TimedActionSequenceBuilder sequenceBuilder, FancyPanelItemHandle cardHandle, int extraCopyAnimations, int rarityIdx)
        {
            int numAnimationsRemaining = 1 + extraCopyAnimations;
            PackOpeningRarityPresentationConfig cardRevealPresentationConfig = this.PresentationConfig.RarityPresentationConfigs[rarityIdx];
            numAnimationsRemaining--;
            bool finalAnim = numAnimationsRemaining == 0;
            sequenceBuilder.Do(delegate
            {
                // Turns on the holder's animator just before the first delay, so it is running
                // when the reveal trigger fires.
                this.SetupCardForRevealAnims(cardHandle);
            });
            sequenceBuilder.Wait(cardRevealPresentationConfig.FirstPresentationDelay);
            sequenceBuilder.Do(delegate
            {
                this.RevealCard(cardHandle, rarityIdx, false, finalAnim);
            });
            sequenceBuilder.Wait(cardRevealPresentationConfig.FirstPresentationAnimLength);
            while (numAnimationsRemaining > 0)
            {
                numAnimationsRemaining--;
                // Declared inside the loop so each queued step keeps its own final flag, not the
                // value from the last pass.
                bool thisFinalAnim = (numAnimationsRemaining == 0);
                sequenceBuilder.Wait(cardRevealPresentationConfig.ExtraCopyDelay);
                sequenceBuilder.Do(delegate
                {
                    this.RevealCard(cardHandle, rarityIdx, true, thisFinalAnim);
                });
                sequenceBuilder.Wait(cardRevealPresentationConfig.ExtraCopyAnimLength);
            }
        }

        /// <summary>
        /// Queues nothing when no heroes were opened. Otherwise it waits the header delay, focuses
        /// the first hero's icon, shows the hero header, waits for its animation, then reveals
        /// every hero in list order.
        /// </summary>
        private void SequenceHeroIconReveals(TimedActionSequenceBuilder sequenceBuilder)
        {
            if (this.OpenedHeroes.Count > 0)
            {
                string text = this.OpenedHeroes[0];
                CardCollectionHeroIconView firstHeroView = this.AddedHeroIconViews[text];
                sequenceBuilder.Wait(this.PresentationConfig.HeroPresentationConfig.HeaderRevealDelay);
                sequenceBuilder.Do(delegate
                {
                    this.PackOpeningSummaryPanelView.FocusOnHeroIcon(firstHeroView);
                });
                sequenceBuilder.Do(delegate
                {
                    this.PackOpeningSummaryPanelView.GetHeaderForHeroIconGroup().Show();
                });
                sequenceBuilder.Wait(this.PresentationConfig.HeroPresentationConfig.HeaderRevealAnimLength);
                foreach (string heroId in this.OpenedHeroes)
                {
                    this.SequenceHeroIconReveal(sequenceBuilder, heroId);
                }
            }
        }

        /// <summary>
        /// The icon is looked up while the sequence is built, not when the step runs, so a hero id
        /// with no icon throws KeyNotFoundException during BuildRevealSequence.
        /// </summary>
        private void SequenceHeroIconReveal(TimedActionSequenceBuilder sequenceBuilder, string heroId)
        {
            sequenceBuilder.Wait(this.PresentationConfig.HeroPresentationConfig.FirstPresentationDelay);
            CardCollectionHeroIconView heroIcon = this.AddedHeroIconViews[heroId];
            sequenceBuilder.Do(delegate
            {
                this.RevealHero(heroIcon, heroId);
            });
            sequenceBuilder.Wait(this.PresentationConfig.HeroPresentationConfig.FirstPresentationAnimLength);
        }

        /// <summary>
        /// Queues nothing when there are no shard widgets. Otherwise it focuses the first widget,
        /// shows the shard header, and reveals the widgets in the order they were added.
        /// </summary>
        private void SequenceHeroShardReveals(TimedActionSequenceBuilder sequenceBuilder)
        {
            if (this.HeroShardViews.Count > 0)
            {
                FancyHeroShardWidgetItem firstShardView = this.HeroShardViews[0];
                sequenceBuilder.Wait(this.PresentationConfig.HeroShardPresentationConfig.HeaderRevealDelay);
                sequenceBuilder.Do(delegate
                {
                    this.PackOpeningSummaryPanelView.FocusOnItem(this.HeroShardViewToItemHandle[firstShardView]);
                });
                sequenceBuilder.Do(delegate
                {
                    this.PackOpeningSummaryPanelView.GetHeaderForHeroShardGroup().Show();
                });
                sequenceBuilder.Wait(this.PresentationConfig.HeroShardPresentationConfig.HeaderRevealAnimLength);
                foreach (FancyHeroShardWidgetItem heroShard in this.HeroShardViews)
                {
                    this.SequenceSingleHeroShardReveal(heroShard, sequenceBuilder);
                }
            }
        }

        /// <summary>
        /// Wait, reveal, then wait for the reveal animation length. Pack mode uses this too, so
        /// shard timing is the same in both layouts.
        /// </summary>
        private void SequenceSingleHeroShardReveal(FancyHeroShardWidgetItem heroShard, TimedActionSequenceBuilder sequenceBuilder)
        {
            sequenceBuilder.Wait(this.PresentationConfig.HeroShardPresentationConfig.RevealDelay);
            sequenceBuilder.Do(delegate
            {
                this.RevealHeroShard(heroShard);
            });
            sequenceBuilder.Wait(this.PresentationConfig.HeroShardPresentationConfig.RevealAnimLength);
        }

        /// <summary>
        /// Recipes are revealed in the order of the dictionary's keys. The first key's widget
        /// receives the initial focus before the recipe header is shown.
        /// </summary>
        private void SequenceDeckRecipeProgressions(TimedActionSequenceBuilder sequenceBuilder)
        {
            if (this.DeckRecipeIdToItem.Count > 0)
            {
                List<string> recipeIds = new List<string>(this.DeckRecipeIdToItem.Keys);
                string firstRecipeId = recipeIds[0];
                FancyPanelItemHandle itemHandle = this.DeckRecipeIdToHandle[firstRecipeId];
                sequenceBuilder.Wait(this.PresentationConfig.DeckRecipeHeaderRevealDelay);
                sequenceBuilder.Do(delegate
                {
                    this.PackOpeningSummaryPanelView.FocusOnItem(itemHandle);
                });
                sequenceBuilder.Do(delegate
                {
                    this.PackOpeningSummaryPanelView.GetHeaderForDeckRecipeGroup().Show();
                });
                sequenceBuilder.Wait(this.PresentationConfig.DeckRecipeHeaderRevealAnimLength);
                for (int i = 0; i < recipeIds.Count; i++)
                {
                    string recipeId = recipeIds[i];
                    this.SequenceSingleDeckRecipeProgression(sequenceBuilder, recipeId);
                }
            }
        }

        /// <summary>
        /// Per recipe: reveal, wait for its animation, start the bar tween, wait for the tween plus
        /// settle time, then the optional unlock and completion steps, then a settle delay.
        /// Example: with tween 1.0 and settle 0.5, the unlock step starts 1.5 after the bar starts.
        /// </summary>
        private void SequenceSingleDeckRecipeProgression(TimedActionSequenceBuilder sequenceBuilder, string deckRecipeId)
        {
            sequenceBuilder.Wait(this.PresentationConfig.DeckRecipeRevealDelay);
            sequenceBuilder.Do(delegate
            {
                this.RevealDeckRecipe(deckRecipeId);
            });
            sequenceBuilder.Wait(this.PresentationConfig.DeckRecipeRevealAnimLength);
            sequenceBuilder.Do(delegate
            {
                this.AnimateDeckRecipeBar(deckRecipeId);
            });
            // The wait is the tween time plus the settle time, so the next step starts only after
            // the bar has finished moving and settled.
            sequenceBuilder.Wait(this.PresentationConfig.DeckRecipeProgressBarTweenTime + this.PresentationConfig.DeckRecipeProgressBarSettleTime);
            this.SequenceDeckRecipeUnlock(sequenceBuilder, deckRecipeId);
            this.SequenceDeckRecipeComplete(sequenceBuilder, deckRecipeId);
            sequenceBuilder.Wait(this.PresentationConfig.DeckRecipeSettleDelay);
        }

        /// <summary>
        /// An unlock animation is queued only when the recipe was locked before and ends unlocked.
        /// The progression is found by id while the sequence is being built.
        /// </summary>
        private void SequenceDeckRecipeUnlock(TimedActionSequenceBuilder sequenceBuilder, string recipeId)
        {
            PackOpeningScreenConfig.RecipeProgression recipeProgression = this.PackOpeningScreenConfig.RecipeProgressions.Find(delegate (PackOpeningScreenConfig.RecipeProgression arg)
            {
                return arg.RecipeId == recipeId;
            });
            if (!recipeProgression.FinalLockedState && recipeProgression.OriginalLockedState)
            {
                sequenceBuilder.Do(delegate
                {
                    this.AnimateDeckRecipeUnlock(recipeId);
                });
                sequenceBuilder.Wait(this.PresentationConfig.DeckRecipeUnlockAnimationLength);
            }
        }

        /// <summary>
        /// A completion animation is queued only for progressions marked Completed. It comes after
        /// the unlock step, so a recipe that is both unlocked and completed shows both in that
        /// order.
        /// </summary>
        private void SequenceDeckRecipeComplete(TimedActionSequenceBuilder sequenceBuilder, string recipeId)
        {
            PackOpeningScreenConfig.RecipeProgression recipeProgression = this.PackOpeningScreenConfig.RecipeProgressions.Find(delegate (PackOpeningScreenConfig.RecipeProgression arg)
            {
                return arg.RecipeId == recipeId;
            });
            if (recipeProgression.Completed)
            {
                sequenceBuilder.Do(delegate
                {
                    this.AnimateDeckRecipeCompletion(recipeId);
                });
                sequenceBuilder.Wait(this.PresentationConfig.DeckRecipeCompleteAnimationLength);
            }
        }

        /// <summary>
        /// Finds the holder that contains the card's frame and turns on its animator so the reveal
        /// triggers can play.
        /// </summary>
        private void SetupCardForRevealAnims(FancyPanelItemHandle cardHandle)
        {
            CardGroupView groupView = this.PackOpeningSummaryPanelView.GetCardGroupView(cardHandle);
            CollectionCardFrameView cardFrameView = groupView.GetCardFrameView(cardHandle);
            PackOpeningSummaryCardHolderView cardHolderView = cardFrameView.GetComponentInParent<PackOpeningSummaryCardHolderView>();
            cardHolderView.Animator.enabled = true;
        }

        /// <summary>
        /// Focuses the card, lifts its disabled and hidden states, and brings it in front of its
        /// group before playing the animation. The first presentation adds the card to
        /// RevealedItems, so only cards revealed so far can be inspected. Extra-copy presentations
        /// raise the displayed count instead.
        /// </summary>
        private void RevealCard(FancyPanelItemHandle cardHandle, int rarityIndex, bool increment, bool lastAnim)
        {
            CardGroupView groupView = this.PackOpeningSummaryPanelView.GetCardGroupView(cardHandle);
            this.PackOpeningSummaryScreenView.CardScreenPanelManager.FocusOnCard(cardHandle, true);
            groupView.SetForceDisabled(cardHandle, false);
            groupView.SetHidden(cardHandle, false);
            groupView.ClearCardsInFront();
            groupView.PopCardToFront(cardHandle);
            CollectionCardFrameView cardFrameView = groupView.GetCardFrameView(cardHandle);
            PackOpeningSummaryCardHolderView cardHolderView = cardFrameView.GetComponentInParent<PackOpeningSummaryCardHolderView>();
            this.PlayCardRevealAnimation(cardHolderView, rarityIndex, increment, lastAnim);
            if (!increment)
            {
                this.RevealedItems.Add(new InspectionItem(this.HandleToCardId[cardHandle]));
            }
            else
            {
                PackOpeningSummaryScreenController.IncrementCardCount(cardHandle, groupView);
            }
        }

        private void PlayCardRevealAnimation(PackOpeningSummaryCardHolderView cardHolderView, int rarityIndex, bool increment, bool lastAnim)
        {
            // The increment flag picks the extra-copy trigger or the first-presentation trigger
            // from the card's rarity config. lastAnim is passed on to the holder.
            string animTriggerName = increment ? this.PresentationConfig.RarityPresentationConfigs[rarityIndex].ExtraCopyAnimTrigger : this.PresentationConfig.RarityPresentationConfigs[rarityIndex].FirstPresentationAnimTrigger;
            cardHolderView.PlayReveal(animTriggerName, lastAnim);
        }

        /// <summary>
        /// Reads the frame's configuration, adds one to the count, makes the count visible and
        /// writes the configuration back. Repeated calls step a frame from 1 to 2 to 3.
        /// </summary>
        private static void IncrementCardCount(FancyPanelItemHandle cardHandle, CardGroupView groupView)
        {
            CollectionCardFrameViewConfiguration viewConfiguration = groupView.GetViewConfiguration(cardHandle);
            viewConfiguration.CountAmount++;
            viewConfiguration.ShowCount = true;
            groupView.SetViewConfiguration(cardHandle, viewConfiguration);
        }

        /// <summary>
        /// Focuses the icon, makes the hero inspectable, then shows the icon.
        /// </summary>
        private void RevealHero(CardCollectionHeroIconView iconView, string heroId)
        {
            this.PackOpeningSummaryPanelView.FocusOnHeroIcon(iconView);
            this.RevealedItems.Add(new InspectionItem(heroId));
            iconView.Show();
        }

        /// <summary>
        /// Marks the shard data as showing and applies the adapter so the widget reflects the
        /// change.
        /// </summary>
        private void RevealHeroShard(FancyHeroShardWidgetItem heroShard)
        {
            FancyPanelItemHandle itemHandle = this.HeroShardViewToItemHandle[heroShard];
            this.PackOpeningSummaryPanelView.FocusOnItem(itemHandle);
            heroShard.Data.Showing = true;
            heroShard.ApplyAdapter();
        }

        /// <summary>
        /// Focuses the recipe widget, clears its hidden flag, applies the data, then plays the
        /// reveal trigger.
        /// </summary>
        private void RevealDeckRecipe(string recipeId)
        {
            FancyPanelItemHandle itemHandle = this.DeckRecipeIdToHandle[recipeId];
            this.PackOpeningSummaryPanelView.FocusOnItem(itemHandle);
            FancyDeckWidgetItem item = this.DeckRecipeIdToItem[recipeId];
            item.Data.IsHidden = false;
            item.ApplyAdapter();
            item.PlayAnimation(this.PresentationConfig.DeckRecipeRevealAnimationTrigger);
        }

        /// <summary>
        /// Tweens the bar from the original to the final progress amount over the configured time
        /// and curve. It then stores the final amount in the widget data so the data matches where
        /// the bar ends.
        /// </summary>
        private void AnimateDeckRecipeBar(string recipeId)
        {
            FancyDeckWidgetItem item = this.DeckRecipeIdToItem[recipeId];
            PackOpeningScreenConfig.RecipeProgression recipeProgression = this.PackOpeningScreenConfig.RecipeProgressions.Find(delegate (PackOpeningScreenConfig.RecipeProgression arg)
            {
                return arg.RecipeId == recipeId;
            });
            item.StartProgressBarTween(this.PresentationConfig.DeckRecipeProgressBarTweenTime, this.PresentationConfig.DeckRecipeProgressBarTween, recipeProgression.OriginalProgressionAmount, recipeProgression.FinalProgressionAmount);
            item.Data.RecipeProgress = recipeProgression.FinalProgressionAmount;
        }

        private void AnimateDeckRecipeUnlock(string recipeId)
        {
            FancyDeckWidgetItem item = this.DeckRecipeIdToItem[recipeId];
            item.PlayAnimation(this.PresentationConfig.DeckRecipeUnlockAnimationTrigger);
        }

        private void AnimateDeckRecipeCompletion(string recipeId)
        {
            FancyDeckWidgetItem item = this.DeckRecipeIdToItem[recipeId];
            item.PlayAnimation(this.PresentationConfig.DeckRecipeCompleteAnimationTrigger);
        }

        /// <summary>
        /// Runs as the last queued step: scrolling is enabled again, focus moves to the continue
        /// button, its entrance animation and sound play, then the caller's callback runs.
        /// </summary>
        private void OnRevealPresentationComplete(Action onDone)
        {
            this.PackOpeningSummaryPanelView.SetScrollRectInteractionEnabled(true);
            this.PackOpeningSummaryPanelView.FocusOnContinueButton();
            this.PackOpeningSummaryPanelView.ContinueButtonEntranceAnimator.StartAnimation();
            this.GenericSoundSignal.Dispatch(GenericSoundData.GetInstance(this.PackOpeningSummaryPanelView.ContinueButtonEntranceSound));
            onDone();
        }

        /// <summary>
        /// Resumes the sequence paused by a tap handler when the screen gets focus back.
        /// </summary>
        public void HandleFocused()
        {
            this.ActionSequencer.ResumeSequence();
        }

        private void HandleCardTapped(FancyPanelItemHandle cardHandle)
        {
            this.ShowCardInspectionForAll(cardHandle);
        }

        /// <summary>
        /// Pauses the reveal and opens the overlay over the items revealed so far, starting at the
        /// tapped card. The last matching entry wins. If none matches, the overlay opens at index
        /// 0.
        /// </summary>
        private void ShowCardInspectionForAll(FancyPanelItemHandle cardHandle)
        {
            this.ActionSequencer.PauseSequence();
            int cardId = this.HandleToCardId[cardHandle];
            // The list is the live RevealedItems list, not a copy, so the overlay receives the
            // same instance that reveals append to.
            List<InspectionItem> list = this.GenerateInspectionItemList();
            int initiallyViewedIndex = 0;
            for (int i = 0; i < list.Count; i++)
            {
                InspectionItem item = list[i];
                if (item.IsCard() && item.CardId == cardId)
                {
                    initiallyViewedIndex = i;
                }
            }
            this.ShowCardInspectionOverlaySignal.Dispatch(new CardInspectionOverlayConfig
            {
                ItemsToBeViewed = list,
                InitiallyViewedItemIndex = initiallyViewedIndex,
                ShowCrafting = true,
                Wrapping = false
            });
        }

        /// <summary>
        /// Same as card inspection, but the starting index is the last revealed entry that is a
        /// hero with the tapped id. It falls back to 0 if there is none.
        /// </summary>
        private void HandleHeroTapped(string heroId)
        {
            this.ActionSequencer.PauseSequence();
            List<InspectionItem> list = this.GenerateInspectionItemList();
            int initiallyViewedIndex = 0;
            for (int i = 0; i < list.Count; i++)
            {
                InspectionItem item = list[i];
                if (item.IsHero() && item.HeroId == heroId)
                {
                    initiallyViewedIndex = i;
                }
            }
            this.ShowCardInspectionOverlaySignal.Dispatch(new CardInspectionOverlayConfig
            {
                ItemsToBeViewed = list,
                InitiallyViewedItemIndex = initiallyViewedIndex,
                ShowCrafting = true,
                Wrapping = false
            });
        }

        /// <summary>
        /// Pauses the reveal and opens the recipe info screen. The source is reported as FTUE or
        /// pack opening based on the config, and the stored progression's fake inventory is passed
        /// along.
        /// </summary>
        private void HandleDeckRecipeTapped(string recipeId)
        {
            this.ActionSequencer.PauseSequence();
            this.ShowDeckRecipeInfoScreenSignal.Dispatch(new DeckRecipeInfoScreenContext
            {
                DeckRecipeId = recipeId,
                ClearNewMarkersOnExit = false,
                ShownFrom = (this.PackOpeningScreenConfig.InFtueMode ? DeckRecipeInfoScreenShownFrom.Ftue : DeckRecipeInfoScreenShownFrom.PackOpening),
                FakePlayerInventoryForFtue = this.DeckRecipeIdToProgression[recipeId].FakePlayerInventory
            });
        }

        /// <summary>
        /// Returns the live list of revealed items, in reveal order.
        /// </summary>
        private List<InspectionItem> GenerateInspectionItemList()
        {
            return this.RevealedItems;
        }

        private PackOpeningSummaryScreenView PackOpeningSummaryScreenView;

        private PackOpeningSummaryPanelView PackOpeningSummaryPanelView;

        private PackOpeningSummaryPresentationConfig PresentationConfig;

        private bool GroupByPacks;

        private CollectionCardFrameViewPool CardPool;

        private DeckEditorCardSpriteCache CardSpriteCache;

        private List<string> OpenedHeroes;

        private PackOpeningScreenConfig PackOpeningScreenConfig;

        private DelegateBasedFancyPanelPooler DeckWidgetPooler;

        private DelegateBasedFancyPanelPooler HeroShardWidgetPooler;

        /// <summary>
        /// Shard totals keyed by pack position and then by currency. Filled in Setup and read in
        /// pack mode only.
        /// </summary>
        private readonly Dictionary<int, Dictionary<Currency, int>> OpenedHeroShardsPerPack = new Dictionary<int, Dictionary<Currency, int>>();

        /// <summary>
        /// Shard totals per currency over all packs. Read in rarity mode only.
        /// </summary>
        private readonly Dictionary<Currency, int> OpenedHeroShards = new Dictionary<Currency, int>();

        /// <summary>
        /// Shard widgets in creation order, which is also their reveal order in both modes.
        /// </summary>
        private readonly List<FancyHeroShardWidgetItem> HeroShardViews = new List<FancyHeroShardWidgetItem>();

        /// <summary>
        /// Panel handle for each shard widget, used to focus it during reveals.
        /// </summary>
        private readonly Dictionary<FancyHeroShardWidgetItem, FancyPanelItemHandle> HeroShardViewToItemHandle = new Dictionary<FancyHeroShardWidgetItem, FancyPanelItemHandle>();

        /// <summary>
        /// Card id behind each card frame handle. Filled by both card fill methods and read by
        /// reveals and taps.
        /// </summary>
        private readonly Dictionary<FancyPanelItemHandle, int> HandleToCardId = new Dictionary<FancyPanelItemHandle, int>();

        /// <summary>
        /// Hero ids per pack position. Filled only in pack mode.
        /// </summary>
        private readonly Dictionary<int, List<string>> OpenedHeroesByPack = new Dictionary<int, List<string>>();

        /// <summary>
        /// Hero icon per hero id. A repeated id keeps the icon added last.
        /// </summary>
        private readonly Dictionary<string, CardCollectionHeroIconView> AddedHeroIconViews = new Dictionary<string, CardCollectionHeroIconView>();

        /// <summary>
        /// Runs the queued reveal steps. Setup creates it, BuildRevealSequence clears and fills it,
        /// and the tap handlers pause it.
        /// </summary>
        private TimedActionSequencer ActionSequencer;

        /// <summary>
        /// Deck widget per recipe id. Its key order sets the recipe reveal order.
        /// </summary>
        private readonly Dictionary<string, FancyDeckWidgetItem> DeckRecipeIdToItem = new Dictionary<string, FancyDeckWidgetItem>();

        private readonly Dictionary<string, FancyPanelItemHandle> DeckRecipeIdToHandle = new Dictionary<string, FancyPanelItemHandle>();

        /// <summary>
        /// Progression per recipe id, kept so a tap can pass the fake inventory on to the info
        /// screen.
        /// </summary>
        private readonly Dictionary<string, PackOpeningScreenConfig.RecipeProgression> DeckRecipeIdToProgression = new Dictionary<string, PackOpeningScreenConfig.RecipeProgression>();

        /// <summary>
        /// Inspectable items in reveal order, added to as cards and heroes are revealed.
        /// </summary>
        private readonly List<InspectionItem> RevealedItems = new List<InspectionItem>();
    }
}
