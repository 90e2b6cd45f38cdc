/*
 * Builds the collection screen's scrolling card panel and updates it when the faction or hero data
 * changes. SetupView adds, top to bottom: padding, the heroes header and hero selection panel, the
 * owned-cards header, the sell-all widget, and the new-cards sub-header and group. Five color
 * groups per section, an optional hero shard group and a bottom gutter follow, and render order is
 * then reversed. SetupViewForHeroLevels must run before SetupView. OnSetFaction later relabels the
 * color sub-headers by sorting order, scrolls to the top and swaps faction-specific objects.
 */
using BravoNor.UI;
using strange.extensions.signal.impl;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using BravoNor.DeckEditor;
using BravoNor.Common;
using BravoNor.Engine.Components;
using BravoNor.Crafting;

namespace BravoNor.CollectionScreen
{
    public class CollectionScreenCollectionPanelView : CardScreenPanelManager
    {
        public RectTransform CollectionHolder;
        public DeckHeaderHeroSelectionPanelView HeroSelectionPanelPrefab;
        public DeckHeaderHeroSelectionPanelView HeroSelectionWithLevelPanelPrefab;
        public CollectionScreenSellAllExcessCardsWidgetView SellAllExcessCardsWidgetHolder;

        public string HeroesHeaderLocalizationKey;
        public string CardsYouOwnLocalizationKey;
        public string CardsLocalizationKey;
        public string CardsToFindLocalizationKey;
        public string NewCardsLocalizationKey;

        public int TopPadding;
        public int BetweenCollectionsPadding;
        public int AfterEachGroupPadding;

        /// <summary>
        /// When true, each color gets one sub-header above an owned group and an unowned group.
        /// When false, all owned color groups come first, followed by a "cards to find" header and
        /// the unowned groups.
        /// </summary>
        public bool GroupOwnedAndUnownedTogether;

        public ColorSpriteParameter SubheaderIcons;
        public Sprite NewGroupSubheaderIcon;

        /// <summary>
        /// These are enabled only when the faction is Plants; ZombieModegameObjectsToEnable is
        /// enabled for every other faction.
        /// </summary>
        public List<GameObject> PlantModeGameObjectsToEnable = new List<GameObject>();
        public List<GameObject> ZombieModegameObjectsToEnable = new List<GameObject>();

        /// <summary>
        /// Re-dispatches the hero selection panel's icon taps with the hero id.
        /// </summary>
        public Signal<string> OnHeroIconTapped = new Signal<string>();

        [Header("Hero Shard Group")]
        public string HeroShardHeaderLocKey;
        public CardCollectionHeroShardGroupView HeroShardGroupPrefab;

        DeckHeaderHeroSelectionPanelView DeckHeaderHeroSelectionPanelView;

        CardCollectionPanelView CollectionPanel;
        /// <summary>
        /// Color sub-headers, indexed by CardColorUtils sorting order. In combined mode every
        /// header goes into OwnedCardGroupHeaders, and UnownedCardGroupHeaders stays empty.
        /// </summary>
        readonly List<CardCollectionHeaderView> OwnedCardGroupHeaders = new List<CardCollectionHeaderView>();
        readonly List<CardCollectionHeaderView> UnownedCardGroupHeaders = new List<CardCollectionHeaderView>();

        /// <summary>
        /// These handles let the new-cards sub-header and the sell-all widget be shown or hidden
        /// without rebuilding the panel.
        /// </summary>
        FancyPanelItemHandle NewGroupHeaderHandle;
        FancyPanelItemHandle SellAllExcessCardsHandle;

        CardGroupView NewGroup;

        DelegateBasedFancyPanelPooler HeroShardPooler;

        CardCollectionHeaderView HeroShardGroupHeader;
        CardCollectionHeroShardGroupView HeroShardGroup;

        bool IsHeroLevelEnabled = false;

        private readonly ExcessCardsDataProvider ExcessCardsDataProvider = new ExcessCardsDataProviderImpl();

        public CollectionScreenCollectionPanelView()
        {
        }

        /// <summary>
        /// Has to be called before SetupView; otherwise the plain hero panel prefab is used and no
        /// shard group is built.
        /// </summary>
        public void SetupViewForHeroLevels(DelegateBasedFancyPanelPooler heroShardPooler )
        {
            HeroShardPooler = heroShardPooler;
            IsHeroLevelEnabled = true;
        }

        public override void SetupView(CollectionCardFrameViewPool cardViewPool)
        {
            // Every later public member that touches CollectionPanel, the hero panel or NewGroup
            // needs this setup to have run first.
            CollectionPanel = AddCardCollectionPanel(CollectionHolder);

            CollectionPanel.AddEmptySpace(TopPadding);

            CardCollectionHeaderView HeaderView = CreateHeader(HeroesHeaderLocalizationKey);
            AddHeaderToPanel(CollectionPanel, HeaderView, CardLocation.Superpower);
            DeckHeaderHeroSelectionPanelView = AddHeroSelectionPanelToPanel(CollectionPanel, IsHeroLevelEnabled);

            // Forwards taps straight to this view's OnHeroIconTapped, so listeners need not know
            // about the inner panel.
            DeckHeaderHeroSelectionPanelView.OnHeroIconTapped.AddListener(OnHeroIconTapped.Dispatch);

            CardCollectionHeaderView cardsOwnedByPlayerHeaderView = CreateHeader(CardsLocalizationKey);
            AddHeaderToPanel(CollectionPanel, cardsOwnedByPlayerHeaderView, CardLocation.Owned);

			// The widget is the serialized holder object itself, added as a child rather than
			// instantiated.
			SellAllExcessCardsHandle = AddSellAllCardsPanel();

            CardCollectionHeaderView NewGroupHeaderView = CreateSubHeader(NewCardsLocalizationKey);
            NewGroupHeaderView.SetIcon(NewGroupSubheaderIcon);
            NewGroupHeaderHandle = AddSubHeaderToPanel(CollectionPanel, NewGroupHeaderView);
            // NewGroup is the first owned card group added, which matches the 0 returned by
            // GetGroupIndexForNewCards.
            NewGroup = AddCardGroupToPanel(CollectionPanel, cardViewPool, CardLocation.Owned);
            CollectionPanel.AddEmptySpace(AfterEachGroupPadding);

            if (GroupOwnedAndUnownedTogether)
            {
                BuildCombinedOwnedAndUnownedGroups(cardViewPool );
            }
            else
            {
                BuildSeparateOwnedAndUnownedGroups(cardViewPool);
            }

            if( IsHeroLevelEnabled )
            {
                AddHeroShardGroup();
            }


            CollectionPanel.AddBottomGutter();
            // Called last, after every child is in place.
            CollectionPanel.ReverseRenderOrder();
        }

        void BuildCombinedOwnedAndUnownedGroups(CollectionCardFrameViewPool cardViewPool)
        {
            // Five groups are built in either layout; a header is labeled only where the color's
            // sorting order is below the header count.
            BuildOneCombinedOwnedAndUnownedGroup(cardViewPool);
            BuildOneCombinedOwnedAndUnownedGroup(cardViewPool);
            BuildOneCombinedOwnedAndUnownedGroup(cardViewPool);
            BuildOneCombinedOwnedAndUnownedGroup(cardViewPool);
            BuildOneCombinedOwnedAndUnownedGroup(cardViewPool);
        }

        void BuildOneCombinedOwnedAndUnownedGroup(CollectionCardFrameViewPool cardViewPool)
        {
            // The title starts empty; ConfigureHeroSelectionPanelForFaction sets the color name
            // and icon.
            CardCollectionHeaderView SubHeader = CreateSubHeader("");
            AddSubHeaderToPanel(CollectionPanel, SubHeader);
            // Only the owned list receives the header, so in combined mode one header labels both
            // the owned and the unowned group below it.
            OwnedCardGroupHeaders.Add(SubHeader);

            AddCardGroupToPanel(CollectionPanel, cardViewPool, CardLocation.Owned);
            CollectionPanel.AddEmptySpace(AfterEachGroupPadding);

            AddCardGroupToPanel(CollectionPanel, cardViewPool, CardLocation.Unowned);
            CollectionPanel.AddEmptySpace(AfterEachGroupPadding);
        }

        void BuildSeparateOwnedAndUnownedGroups(CollectionCardFrameViewPool cardViewPool)
        {
            // Owned groups
            BuildOneOwnedGroup(cardViewPool);
            BuildOneOwnedGroup(cardViewPool);
            BuildOneOwnedGroup(cardViewPool);
            BuildOneOwnedGroup(cardViewPool);
            BuildOneOwnedGroup(cardViewPool);

            // Separates the owned section from the cards-to-find header.
            CollectionPanel.AddEmptySpace(BetweenCollectionsPadding);

            // Unowned groups
            CardCollectionHeaderView unownedHeader = CreateHeader(CardsToFindLocalizationKey);
            AddHeaderToPanel(CollectionPanel, unownedHeader, CardLocation.Unowned);

            BuildOneUnownedGroup(cardViewPool);
            BuildOneUnownedGroup(cardViewPool);
            BuildOneUnownedGroup(cardViewPool);
            BuildOneUnownedGroup(cardViewPool);
            BuildOneUnownedGroup(cardViewPool);
        }

        void BuildOneOwnedGroup(CollectionCardFrameViewPool cardViewPool)
        {
            CardCollectionHeaderView SubHeader = CreateSubHeader("");
            AddSubHeaderToPanel(CollectionPanel, SubHeader);
            OwnedCardGroupHeaders.Add(SubHeader);

            AddCardGroupToPanel(CollectionPanel, cardViewPool, CardLocation.Owned);
            CollectionPanel.AddEmptySpace(AfterEachGroupPadding);
        }

        void BuildOneUnownedGroup(CollectionCardFrameViewPool cardViewPool)
        {
            CardCollectionHeaderView SubHeader = CreateSubHeader(string.Empty);
            AddSubHeaderToPanel(CollectionPanel, SubHeader);
            UnownedCardGroupHeaders.Add(SubHeader);

            AddCardGroupToPanel(CollectionPanel, cardViewPool, CardLocation.Unowned);
            CollectionPanel.AddEmptySpace(AfterEachGroupPadding);
        }

        public int GetGroupIndexForNewCards()
        {
            return 0;
        }

        /// <summary>
        /// Owned indices are one higher than the sorting order, to step past the new-cards group.
        /// For example, sorting order 2 gives 3 for Owned and 2 for Unowned or any other location.
        /// </summary>
        public int GetGroupIndexForColor(CardColor color, CardLocation cardLocation)
        {
            int groupIndex = CardColorUtils.GetSortingOrder(color);
			if (cardLocation == CardLocation.Owned)
            {
                groupIndex++;
            }
            return groupIndex;
        }

        /// <summary>
        /// Keeps the order of the hero icon mapping, filtered to the given faction.
        /// </summary>
        public List<string> GetHeroIdsInDisplayOrder(Engine.FactionType faction)
        {
            List<string> HeroIdList = new List<string>();

            foreach (DeckHeaderHeroSelectionPanelHeroConfig config in DeckHeaderHeroSelectionPanelView.HeroIconMapping.HeroConfigs)
            {
                if(config.FactionType == faction)
                {
                    HeroIdList.Add(config.HeroId);
                }
            }

            return HeroIdList;
        }

        public void SetHeroIconState(string heroId, DeckHeaderHeroSelectionPanelView.HeroIconState state, bool immediate)
        {
            DeckHeaderHeroSelectionPanelView.SetIconState(heroId, state, immediate);
        }

        /// <summary>
        /// Only the sub-header is toggled; NewGroup itself stays in the panel.
        /// </summary>
        public void SetHasNewCards(bool hasNewCards)
        {
            CollectionPanel.SetChildActive(NewGroupHeaderHandle, hasNewCards);
        }

		public void SetSellAllCardsWidgetViewVisible(bool isVisible)
		{
			CollectionPanel.SetChildActive(SellAllExcessCardsHandle, isVisible);
		}

        protected override void OnSetFaction(Engine.FactionType newFaction)
        {
            ConfigureHeroSelectionPanelForFaction(newFaction);

            // The panel has this annoying habit of remembering its scroll position across setup calls.
            // For this panel, at least, we want to always go to the top when our faction changes.
            CollectionPanel.FancyScrollRect.ScrollRect.verticalNormalizedPosition = 1.0f;

            bool IsSelviVikFaction = (newFaction == Engine.FactionType.Plants);

            for(int i = 0; i < PlantModeGameObjectsToEnable.Count; i++)
            {
                PlantModeGameObjectsToEnable[i].SetActive(IsSelviVikFaction);
            }

            for (int i = 0; i < ZombieModegameObjectsToEnable.Count; i++)
            {
                ZombieModegameObjectsToEnable[i].SetActive(!IsSelviVikFaction);
            }
        }

        private void ConfigureHeroSelectionPanelForFaction (Engine.FactionType faction)
        {
            DeckHeaderHeroSelectionPanelView.ConfigureViewForFaction (faction);

            var allColors = CardColorUtils.GetAllColors ();
            foreach (CardColor color in allColors)
            {
                // Only colors of the new faction relabel headers, so a header keeps its earlier
                // label if no color of this faction has its index.
                if (CardColorUtils.GetFactionForColor (color) == faction)
                {
                    int index = CardColorUtils.GetSortingOrder (color);
                    // The bounds checks skip colors whose sorting order has no header, including
                    // every unowned header in combined mode, where that list is empty.
                    if (index >= 0  &&  index < OwnedCardGroupHeaders.Count)
                    {
                        OwnedCardGroupHeaders [index].SetHeader(CardColorUtils.GetLocString (color));
                        OwnedCardGroupHeaders [index].SetIcon (SubheaderIcons.GetForCardColor (color));
                    }
                    if (index >= 0  &&  index < UnownedCardGroupHeaders.Count)
                    {
                        UnownedCardGroupHeaders [index].SetHeader(CardColorUtils.GetLocString (color));
                        UnownedCardGroupHeaders [index].SetIcon (SubheaderIcons.GetForCardColor (color));
                    }
                }
            }
        }

        public void SetHeroProgressBarState(string heroId, float withoutWildShardProgress, float progress, int total)
        {
            DeckHeaderHeroSelectionPanelView.SetHeroProgressBarState(heroId, withoutWildShardProgress, progress, total);
        }

        DeckHeaderHeroSelectionPanelView AddHeroSelectionPanelToPanel(CardCollectionPanelView panel, bool isHeroLevelEnabled)
        {
            // The with-level prefab is used only after SetupViewForHeroLevels has been called.
            DeckHeaderHeroSelectionPanelView heroSelectionPanelView = isHeroLevelEnabled ? Instantiate(HeroSelectionWithLevelPanelPrefab) : Instantiate(HeroSelectionPanelPrefab);
            panel.AddHeader(heroSelectionPanelView.gameObject);
            return heroSelectionPanelView;
        }

        public void SortNewGroup(DeckEditorCardSorter sorter)
        {
            NewGroup.Sort(sorter);
        }

		private FancyPanelItemHandle AddSellAllCardsPanel()
		{
			return CollectionPanel.AddSimpleChild(SellAllExcessCardsWidgetHolder.gameObject);
		}

        private void AddHeroShardGroup()
        {
            HeroShardGroupHeader = CreateHeader(HeroShardHeaderLocKey);
            AddHeaderToPanel(CollectionPanel, HeroShardGroupHeader, CardLocation.Invalid);
            HeroShardGroup = AddHeroShardGroupToPanel(CollectionPanel);
        }

        public CardCollectionHeroShardGroupView AddHeroShardGroupToPanel(CardCollectionPanelView panel)
        {
            // The group's fancy panel goes into CollectionPanel, and AddHeroShardGroup keeps the
            // result in the HeroShardGroup field.
            CardCollectionHeroShardGroupView HeroShardGroup = Instantiate(this.HeroShardGroupPrefab);
            CollectionPanel.AddChild(HeroShardGroup.GetFancyPanel());
            return HeroShardGroup;
        }

        public FancyHeroShardWidgetItem CreateHeroShardItem( FancyHeroShardWidgetData viewData )
        {
            // Uses the pooler given to SetupViewForHeroLevels.
            return new FancyHeroShardWidgetItem(viewData, HeroShardPooler );
        }

        public FancyPanelItemHandle AddHeroShardItem(FancyPanelItem heroShardItem)
        {
            // Needs the shard group, which exists only when hero levels were enabled before
            // SetupView; otherwise HeroShardGroup is null.
            return HeroShardGroup.AddItem(heroShardItem);
        }

        public void ClearAllHeroShardItems()
        {
            // Has the same precondition as AddHeroShardItem.
            HeroShardGroup.GetFancyPanel().Clear();
        }
    }
}
