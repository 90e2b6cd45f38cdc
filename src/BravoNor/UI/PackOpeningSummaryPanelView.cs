/*
 * Builds the summary panel shown after pack opening as one scrolling CollectionPanel, to which
 * sections are appended in order. SetupView creates the panel, then one layout call fills it:
 * either one header, card group and hero group per pack, or one header and card group per rarity
 * config followed by a hero section. Both layouts then add deck recipes, a continue button and a
 * bottom gutter. Dictionaries filled during setup map each group to its header, header handle or
 * panel item handle. Later callers use them to look up headers, toggle children, add widget items
 * and scroll to a hero icon or the continue button.
 */
using System;
using System.Collections.Generic;
using BravoNor.DeckEditor;
using BravoNor.Engine.Components;
using BravoNor.PackOpening;
using UnityEngine;
using UnityEngine.UI;

namespace BravoNor.UI
{
    /// <summary>
    /// Serializable so Unity can edit the entries inside the RarityConfigs list and HeroConfig in
    /// the inspector.
    /// </summary>
    [Serializable]
    public class PackOpeningSummaryPanelRarityConfig
    {
        public string HeaderLocKey;
    }

    /// <summary>
    /// The base class supplies AddCardCollectionPanel, CreateHeader, AddHeaderToPanel,
    /// AddCardGroupToPanel and GetCardGroupViews, which are used below without a receiver.
    /// </summary>
    public class PackOpeningSummaryPanelView : CardScreenPanelManager
    {
        public RectTransform CollectionHolder;

        /// <summary>
        /// Empty space added at the top of the panel by SetupView, before any header.
        /// </summary>
        public int TopPadding;
        
        /// <summary>
        /// Read only by the rarity layout, one header and card group per entry in list order. An
        /// empty list yields no rarity card groups.
        /// </summary>
        public List<PackOpeningSummaryPanelRarityConfig> RarityConfigs = new List<PackOpeningSummaryPanelRarityConfig>();
        /// <summary>
        /// Space inserted between the last rarity card group and the hero header. It is used only
        /// by the rarity layout.
        /// </summary>
        public int SpacingBeforeHeroPanel;
        /// <summary>
        /// Appended as a simple child near the end of both layouts. Its handle is the scroll target
        /// of FocusOnContinueButton.
        /// </summary>
        public GameObject ContinueButtonHolder;
        public HeroesButton ContinueButton;
        public SimplePropertyAnimator ContinueButtonEntranceAnimator;
        public string ContinueButtonEntranceSound;
        /// <summary>
        /// Optional. When set, SetupView instantiates it once. When not set,
        /// InstantiatedCardHolderOverride stays null.
        /// </summary>
        public PackOpeningSummaryCardHolderView CardHolderOverridePrefab;
        /// <summary>
        /// Only the rarity layout reads this, and only for the hero header's localization key.
        /// </summary>
        public PackOpeningSummaryPanelRarityConfig HeroConfig;
        public CardCollectionHeroGroupView HeroGroupPrefab;
        public string HeroShardHeaderLocKey;
        public CardCollectionHeroShardGroupView HeroShardGroupPrefab;
        public string DeckRecipeHeaderLocKey;
        public CardCollectionDeckRecipeGroupView DeckRecipeGroupPrefab;

        public PackOpeningSummaryCardHolderView InstantiatedCardHolderOverride;

        /// <summary>
        /// The single panel every section is added to. It is null until SetupView runs, and almost
        /// every method here depends on it.
        /// </summary>
        private CardCollectionPanelView CollectionPanel;

        private CardCollectionHeaderWithIntroView HeroGroupHeader;
        private FancyPanelItemHandle HeroGroupHeaderItem;

        /// <summary>
        /// Stored by either layout call and handed to each item built by CreateHeroShardItem. It is
        /// null before that call.
        /// </summary>
        private DelegateBasedFancyPanelPooler HeroShardPooler;
        private CardCollectionHeaderWithIntroView HeroShardGroupHeader;
        private CardCollectionHeroShardGroupView HeroShardGroup;

        private DelegateBasedFancyPanelPooler DeckWidgetPooler;
        private CardCollectionHeaderWithIntroView DeckRecipeGroupHeader;
        private CardCollectionDeckRecipeGroupView DeckRecipeGroup;

        private FancyPanelItemHandle ContinueButtonHandle;

        /// <summary>
        /// Keys are the card groups created by a layout call. Dictionary.Add throws if the same
        /// group were registered twice.
        /// </summary>
        private readonly Dictionary<CardGroupView, CardCollectionHeaderWithIntroView> CardGroupsToHeaders
            = new Dictionary<CardGroupView, CardCollectionHeaderWithIntroView>();

        private readonly Dictionary<CardGroupView, FancyPanelItemHandle> CardGroupsToHeaderPanelItemHandles
            = new Dictionary<CardGroupView, FancyPanelItemHandle>();

        /// <summary>
        /// Filled by AddHeroGroupToPanel. FocusOnHeroIcon reads it to find the scroll target for a
        /// group.
        /// </summary>
        private readonly Dictionary<CardCollectionHeroGroupView, FancyPanelItemHandle> HeroGroupsToItemHandles
            = new Dictionary<CardCollectionHeroGroupView, FancyPanelItemHandle>();

        /// <summary>
        /// Filled by AddHeroIcon. The indexer assignment replaces any earlier entry for the same
        /// icon.
        /// </summary>
        private readonly Dictionary<CardCollectionHeroIconView, CardCollectionHeroGroupView> HeroIconsToHeroGroups
            = new Dictionary<CardCollectionHeroIconView, CardCollectionHeroGroupView>();

        /// <summary>
        /// Index order is creation order: pack index in pack layout, a single entry at 0 in rarity
        /// layout.
        /// </summary>
        private readonly List<CardCollectionHeroGroupView> HeroGroups = new List<CardCollectionHeroGroupView>();

        /// <summary>
        /// Must run before either SetupViewFor call, since those build into CollectionPanel.
        /// </summary>
        public override void SetupView(CollectionCardFrameViewPool viewPool)
        {
            CollectionPanel = AddCardCollectionPanel(CollectionHolder);
            CollectionPanel.AddEmptySpace(TopPadding);
            CollectionPanel.SetSecretWallnut(false);

            if (CardHolderOverridePrefab != null)
            {
                InstantiatedCardHolderOverride = Instantiate(CardHolderOverridePrefab);
                InstantiatedCardHolderOverride.DestroyPlaceholderJunk();
                // Passing false to SetParent keeps the instance's local position, rotation and
                // scale relative to the holder instead of its world placement.
                InstantiatedCardHolderOverride.transform.SetParent(viewPool.GetUnusedCardHolder(), false);
            }
        }

        public void SetupViewForPackOrientedDisplay(
            CollectionCardFrameViewPool viewPool,
            DelegateBasedFancyPanelPooler heroShardPool,
            DelegateBasedFancyPanelPooler deckWidgetPool,
            PackOpeningScreenConfig packOpeningScreenConfig
        )
        {
            // Kept for CreateHeroShardItem and CreateDeckWidgetItem, which can only build usable
            // items after this call.
            HeroShardPooler = heroShardPool;
            DeckWidgetPooler = deckWidgetPool;

            // Builds one header, card group and hero group per pack, in pack order. Card group
            // views and HeroGroups indexes therefore line up with pack indexes. The header label
            // is a literal such as "Pack #1", passed where a localization key is expected.
            for (int i = 0; i < packOpeningScreenConfig.Packs.Count; ++i)
            {
                var header = CreateAnimatedHeader(String.Format("Pack #{0}", i + 1));
                var headerItem = AddHeaderToPanel(CollectionPanel, header, CardLocation.Owned);
                var cardGroup = AddCardGroupToPanel(CollectionPanel, viewPool, CardLocation.Owned);
                CardGroupsToHeaders.Add(cardGroup, header);
                CardGroupsToHeaderPanelItemHandles.Add(cardGroup, headerItem);
                
                var heroGroup = AddHeroGroupToPanel(CollectionPanel);
                HeroGroups.Add(heroGroup);
            }

            // There is no hero shard group in this layout, so HeroShardGroup and its header stay
            // null. Hero shards go into pack card groups through AddHeroShardItemToPackGroup
            // instead.
            AddDeckRecipeGroup();
            // The continue button is added after the deck recipe group, so it is the last real
            // child before the gutter.
            AddContinueButton();
            CollectionPanel.AddBottomGutter();

        }
        public void SetupViewForRarityOrientedDisplay(
            CollectionCardFrameViewPool viewPool,
            DelegateBasedFancyPanelPooler heroShardPool,
            DelegateBasedFancyPanelPooler deckWidgetPool
        )
        {
            HeroShardPooler = heroShardPool;
            DeckWidgetPooler = deckWidgetPool;

            // Headers and card groups are added in RarityConfigs order. HeroGroups gets exactly
            // one entry, so AddHeroIcon must use index 0.
            foreach (var config in RarityConfigs)
            {
                var header = CreateAnimatedHeader(config.HeaderLocKey);
                var headerItem = AddHeaderToPanel(CollectionPanel, header, CardLocation.Owned);
                var cardGroup = AddCardGroupToPanel(CollectionPanel, viewPool, CardLocation.Owned);
                CardGroupsToHeaders.Add(cardGroup, header);
                CardGroupsToHeaderPanelItemHandles.Add(cardGroup, headerItem);
            }

            CollectionPanel.AddEmptySpace(SpacingBeforeHeroPanel);

            // Unlike the card group headers, this header and its handle are kept in fields so they
            // can be reached without a card group key.
            HeroGroupHeader = CreateAnimatedHeader(HeroConfig.HeaderLocKey);
            var panelItemHandle = AddHeaderToPanel(CollectionPanel, HeroGroupHeader, CardLocation.Owned);
            HeroGroupHeaderItem = panelItemHandle;

            HeroGroups.Add(AddHeroGroupToPanel(CollectionPanel));

            // Order after the hero icons: hero shards, deck recipes, continue button, gutter.
            AddHeroShardGroup();
            AddDeckRecipeGroup();
            AddContinueButton();
            CollectionPanel.AddBottomGutter();
        }

        private void AddHeroShardGroup()
        {
            HeroShardGroupHeader = CreateAnimatedHeader(HeroShardHeaderLocKey);
            // The returned handle is discarded, so only the header view is reachable, through
            // GetHeaderForHeroShardGroup.
            AddHeaderToPanel(CollectionPanel, HeroShardGroupHeader, CardLocation.Owned);
            HeroShardGroup = AddHeroShardGroupToPanel(CollectionPanel);
        }

        private void AddDeckRecipeGroup()
        {
            DeckRecipeGroupHeader = CreateAnimatedHeader(DeckRecipeHeaderLocKey);
            AddHeaderToPanel(CollectionPanel, DeckRecipeGroupHeader, CardLocation.Owned);
            DeckRecipeGroup = AddDeckRecipeGroupToPanel(CollectionPanel);
        }

        private void AddContinueButton()
        {
            ContinueButtonHandle = CollectionPanel.AddSimpleChild(ContinueButtonHolder);
        }

        public FancyHeroShardWidgetView GetHeroShardWidgetPrefab()
        {
            // Needs HeroShardGroupPrefab assigned in the inspector. The same holds for
            // DeckRecipeGroupPrefab below.
            return HeroShardGroupPrefab.HeroShardPrefab;
        }

        public FancyDeckWidgetView GetDeckWidgetPrefab()
        {
            return DeckRecipeGroupPrefab.DeckWidgetPrefab;
        }

        public FancyPanelItemHandle GetHeaderPanelItemHandleForGroup(CardGroupView cardGroup)
        {
            // Throws for a group that was not created by a SetupViewFor call.
            return CardGroupsToHeaderPanelItemHandles[cardGroup];
        }

        public CardCollectionHeaderWithIntroView GetHeaderForGroup(CardGroupView cardGroup)
        {
            // Throws KeyNotFoundException for a group that no layout call created.
            return CardGroupsToHeaders[cardGroup];
        }
        public void SetChildActive(FancyPanelItemHandle child, bool isActive)
        {
            CollectionPanel.SetChildActive(child, isActive);
        }

        /// <summary>
        /// Only set by the rarity-oriented setup. It is null in the pack-oriented layout.
        /// </summary>
        public FancyPanelItemHandle GetPanelItemHandleForHeroIconHeader()
        {
            return HeroGroupHeaderItem;
        }

        /// <summary>
        /// Null in the pack layout, which never assigns HeroGroupHeader.
        /// </summary>
        public CardCollectionHeaderWithIntroView GetHeaderForHeroIconGroup()
        {
            return HeroGroupHeader;
        }

        public CardCollectionHeaderWithIntroView GetHeaderForHeroShardGroup()
        {
            return HeroShardGroupHeader;
        }

        public CardCollectionHeaderWithIntroView GetHeaderForDeckRecipeGroup()
        {
            return DeckRecipeGroupHeader;
        }

        public CardCollectionHeroIconView AddHeroIcon(string heroId, int heroGroupIndex)
        {
            // heroGroupIndex is the pack index in pack layout and must be 0 in rarity layout. An
            // out-of-range value throws.
            var heroIcon = HeroGroups[heroGroupIndex].AddNewHeroIconToOpenRow();
            heroIcon.SetHeroIcon(heroId);
            // Recording icon to group lets FocusOnHeroIcon go from icon to group to panel item
            // handle.
            HeroIconsToHeroGroups[heroIcon] = HeroGroups[heroGroupIndex];

            return heroIcon;
        }

        public FancyHeroShardWidgetItem CreateHeroShardItem(FancyHeroShardWidgetData viewData)
        {
            // The item gets whatever HeroShardPooler holds now, which is null if no layout call
            // has run.
            var item = new FancyHeroShardWidgetItem(viewData, HeroShardPooler);

            return item;
        }

        public FancyPanelItemHandle AddHeroShardItem(FancyPanelItem heroShardItem)
        {
            // HeroShardGroup is null in the pack layout, so calling this there raises a
            // NullReferenceException.
            return HeroShardGroup.AddItem(heroShardItem);
        }
        public FancyPanelItemHandle AddHeroShardItemToPackGroup(FancyPanelItem heroShardItem, CardLocation location, int packIndex)
        {
            var cardGroupViews = GetCardGroupViews(location);
            // packIndex must be below the number of card groups at the given location, which is
            // the pack count in pack layout.
            var cardGroup = cardGroupViews[packIndex];
            // The item goes into that card group's own FancyPanel, not CollectionPanel, so it lays
            // out among that pack's cards.
            var heroShardItemHandle = cardGroup.FancyPanel.AddItem(heroShardItem);

            return heroShardItemHandle;
        }

        public FancyDeckWidgetItem CreateDeckWidgetItem(FancyDeckWidgetData deckWidgetData)
        {
            var item = new FancyDeckWidgetItem(deckWidgetData, DeckWidgetPooler);

            return item;
        }

        public FancyPanelItemHandle AddDeckWidgetItem(FancyDeckWidgetItem deckWidgetItem)
        {
            // DeckRecipeGroup is created by both layouts, so this works after either one.
            return DeckRecipeGroup.AddItem(deckWidgetItem);
        }

        public void FocusOnContinueButton()
        {
            // ContinueButtonHandle is null until a layout call has added the button.
            FocusOnItem(ContinueButtonHandle);
        }

        public void FocusOnHeroIcon(CardCollectionHeroIconView heroIcon)
        {
            // Throws for icons not created through AddHeroIcon.
            var heroGroup = HeroIconsToHeroGroups[heroIcon];
            // The handle belongs to the whole hero group, so scrolling brings the group's row area
            // into view rather than the single icon.
            var itemHandle = HeroGroupsToItemHandles[heroGroup];
            FocusOnItem(itemHandle);
        }

        public void FocusOnItem(FancyPanelItemHandle itemHandle)
        {
            // Scrolls only when the item is not already within a 0 to 150 margin. This avoids a
            // needless jump when the item is already visible.
            if (CollectionPanel.NeedsToScrollToFocusOnChildElement(itemHandle, 0f, 150f) != ScrollRectUtils.ScrollDir.None)
            {
                // Uses the same 0 and 150 margins as the check, so the item ends up inside the
                // band that was tested.
                CollectionPanel.FocusOnChildElement(itemHandle, 0f, 150f);
            }
        }

        protected CardCollectionHeaderWithIntroView CreateAnimatedHeader(string labelLocalizationKey)
        {
            // Returns null if the configured header prefab is not a
            // CardCollectionHeaderWithIntroView, and callers would then fail later on use.
            return CreateHeader(labelLocalizationKey) as CardCollectionHeaderWithIntroView;
        }

        protected CardCollectionHeroGroupView AddHeroGroupToPanel(CardCollectionPanelView panel)
        {
            var cardGroup = Instantiate(HeroGroupPrefab);
            // The panel argument is not used. Every group is added to CollectionPanel.
            var cardGroupItemHandle = CollectionPanel.AddChild(new CardCollectionHeroGroupItem(cardGroup));
            // Only hero groups keep their handle, because FocusOnHeroIcon needs it.
            HeroGroupsToItemHandles[cardGroup] = cardGroupItemHandle;

            return cardGroup;
        }

        protected CardCollectionHeroShardGroupView AddHeroShardGroupToPanel(CardCollectionPanelView panel)
        {
            var cardGroup = Instantiate(HeroShardGroupPrefab);
            // The group's fancy panel is added directly, and no handle is kept.
            CollectionPanel.AddChild(cardGroup.GetFancyPanel());

            return cardGroup;
        }

        protected CardCollectionDeckRecipeGroupView AddDeckRecipeGroupToPanel(CardCollectionPanelView panel)
        {
            var cardGroup = Instantiate(DeckRecipeGroupPrefab);
            CollectionPanel.AddChild(cardGroup.GetFancyPanel());

            return cardGroup;
        }

        public CardCollectionDeckRecipeGroupView GetDeckRecipeGroupView()
        {
            // Exposes the deck recipe group created by whichever layout call ran. It is null
            // before that.
            return DeckRecipeGroup;
        }
    }
}
