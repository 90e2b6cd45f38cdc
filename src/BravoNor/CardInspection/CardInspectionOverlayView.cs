/*
 * Defines the items an inspection overlay can page through and the view that receives them. An
 * InspectionItem is either a card (CardId set, HeroId empty) or a hero (HeroId set, CardId -1),
 * where -1 means an id is unset. A config lists the items along with paging and purchase options.
 * Configure stores the config, broadcasts it on ConfigurationChangedSignal and then sets the edge
 * arrows for the starting index.
 */
using System.Collections.Generic;
using BravoNor.Store;
using BravoNor.UI;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using TMPro;
using UnityEngine;

namespace BravoNor.CardInspection
{
    public class InspectionItem
    {
        public InspectionItem(int cardId)
        {
            CardId = cardId;
            HeroId = string.Empty;
            CreationSourceGuid = -1;
            EntityId = -1;
        }

        public InspectionItem(string heroId)
        {
            CardId = -1;
            HeroId = heroId;
            CreationSourceGuid = -1;
            EntityId = -1;
        }

        public int CardId { get; private set; }

        public string HeroId { get; private set; }

        /// <summary>
        /// The default of -1 means no creation source. Unlike the ids, this can be set after
        /// construction.
        /// </summary>
        public int CreationSourceGuid { get; set; }

        public int EntityId { get; set; }

        /// <summary>
        /// A hero item always reports false, because its constructor stores -1 for CardId.
        /// </summary>
        public bool IsCard()
        {
            return CardId != -1;
        }

        public bool IsHero()
        {
            // Null or empty ids count as not a hero, so a card item, whose HeroId is empty, never
            // reports true.
            return !string.IsNullOrEmpty(HeroId);
        }

        /// <summary>
        /// A hero item yields data with card id -1.
        /// </summary>
        public CardInspectionData ToInspectionData()
        {
            return new CardInspectionData(CardId, CreationSourceGuid);
        }
    }

    public class CardInspectionOverlayConfig
    {
        public int InitiallyViewedItemIndex;
        public bool Wrapping;
        public bool LockUnownedHeroes;
        public bool AllowHeroPurchase;
        public bool ShowCrafting;

        public List<InspectionItem> ItemsToBeViewed = new List<InspectionItem>();
    }

    public class CardInspectionOverlayView : View
    {
        public SnapScrollerView SnapScroller;
        public GameObject UnusedPanelAttachPoint;
        public HeroesButton BuyButton;
        public TextMeshProUGUI BuyButtonActionLabel;
        public TextMeshProUGUI BuyButtonPriceLabel;
        public HeroesButton SellButton;
        public TextMeshProUGUI SellButtonActionLabel;
        public TextMeshProUGUI SellButtonPriceLabel;
        public TextMeshProUGUI SparkBalance;
        public Animator CraftingContainerAnimator;
        public TextMeshProUGUI CreationSourceLabel;
        public GameObject LeftArrow;
        public GameObject RightArrow;

        public CardInspectionOverlayConfig Config;

        public GameObject HeroInspectionStorePrefab;
        public HeroInspectionStoreMappingAsset HeroPackMappings;
        [HideInInspector]
        public GameObject HeroInspectionStore;

        public GameObject QuestPanelTopLevelUi;
        public GameObject QuestPanelContainer;
        [HideInInspector]
        public GameObject QuestPanel;

        public Signal<CardInspectionOverlayConfig> ConfigurationChangedSignal = new Signal<CardInspectionOverlayConfig>();

        public void Configure(CardInspectionOverlayConfig configuration)
        {
            Config = configuration;
            
            // Listeners receive the config before the arrows update. Config must be assigned first
            // because UpdateArrowVisibility reads it.
            ConfigurationChangedSignal.Dispatch(Config);
            UpdateArrowVisibility(Config.InitiallyViewedItemIndex);
        }

        /// <summary>
        /// Takes the index being viewed. Config must be set whenever RightArrow is assigned.
        /// </summary>
        public void UpdateArrowVisibility(int index)
        {
            if (LeftArrow != null)
            {
                LeftArrow.SetActive(index > 0);
            }
            if (RightArrow != null)
            {
                // Example: with 5 items, index 0 shows only the right arrow and index 4 shows only
                // the left. With one item, both arrows hide. The Wrapping setting is not
                // consulted.
                RightArrow.SetActive(index < Config.ItemsToBeViewed.Count - 1);
            }
        }
    }
}
