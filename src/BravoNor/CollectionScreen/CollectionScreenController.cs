/*
 * Runs the collection screen for one faction at a time. It fills the card panel from
 * CollectionScreenDataProvider and keeps the header counts, new-card badges, hero icons, hero
 * shard widgets and the sell-excess widget in step with the player inventory. SetConfig must run
 * before SetDeckEditorView, because the latter reads CollectionScreenConfig.Faction. A faction
 * switch clears the card views and sprite cache and disables interaction, then runs a coroutine
 * that unloads assets, rebuilds CardCounts and loads sprites; the sprite callback refills the
 * panel and re-enables input. DisplayedNewCards collects cards flagged new under "collection", and
 * leaving through the back button clears those records. Shard bars, shard widgets and the hero
 * inspection screen are used only when the HeroLevels throttle is enabled.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BravoNor.CardInspection;
using BravoNor.Common;
using BravoNor.Core.Data;
using BravoNor.Core.DeckEditor;
using BravoNor.Core.Services;
using BravoNor.Core.Utilities;
using BravoNor.Crafting;
using BravoNor.DeckEditor;
using BravoNor.DeckEditor.Selector;
using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Engine.Data;
using BravoNor.Engine.Utilities;
using BravoNor.Game;
using BravoNor.HeroLevel;
using BravoNor.HeroSelect;
using BravoNor.Inventory;
using BravoNor.ScheduledEvents;
using BravoNor.UI;
using BravoNor.UI.FancyDeckSelector;
using BravoNor.Utilities;
using UnityEngine;

namespace BravoNor.CollectionScreen
{

	public class CollectionScreenController : CardScreenBaseController
	{
		/// <summary>
		/// Text for the new marker of a card that is not brand new; for example, 3 new copies gives
		/// "+3".
		/// </summary>
		private const string NEW_MARKER_FORMAT_STRING = "+{0}";
		/// <summary>
		/// Keys into CurrenciesConfig.groups, chosen in GetShardCurrenciesForFaction: Plants uses
		/// the plant group and any other faction uses the zombie group.
		/// </summary>
		private const string PLANT_SHARD_CURRENCY_GROUP = "PlantShardGroup";
		private const string ZOMBIE_SHARD_CURRENCY_GROUP = "ZombieShardGroup";
		
		[Inject]
		public HeroDataService HeroDataService { get; set; }
		
		[Inject]
		public ShowCardInspectionOverlaySignal ShowCardInspectionOverlaySignal{ get; set; }

		[Inject]
		public ShowHeroInspectionScreenSignal ShowHeroInspectionScreenSignal { private get; set; }

        [Inject]
        public DeckEditorDeckValidator DeckValidator { get; set; }
				
		[Inject]
		public AutoDeckBuilder AutoDeckBuilder { get; set; }

		[Inject]
		public ChannelLogger ChannelLogger { get; set; }
		
		[Inject]
		public ShowCardColorDescriptionSignal ShowCardColorDescriptionSignal { get; set; }

		[Inject]
		public PlayerInventoryHolder PlayerInventoryHolder { get; set; }

		[Inject]
		public ShowDeckSelectorScreenSignal ShowDeckSelectorScreenSignal { get; set; }

		[Inject]
		public LockedItemSignal LockedItemSignal { get; set; }
		
		[Inject]
		public AutoGUISoundEventGenerator AutoGUISoundEventGenerator { get; set; }

		[Inject]
		public IRoutineRunner CoroutineRunner{ get; set; }

		[Inject]
		public NewCardDataProvider NewCardDataProvider { private get; set; }
		
		[Inject]
		public CollectionScreenDataProvider DataProvider { private get; set; }
		
		[Inject]
		public ExcessCardsDataProvider ExcessCardsDataProvider { private get; set; }
		
		[Inject]
		public ShowRecycleExtraCardsScreenSignal ShowRecycleExtraCardsScreenSignal { private get; set; }
		
		[Inject]
		public SellAllCardsSucceededSignal SellAllCardsSucceededSignal { private get; set; }
		
		[Inject]
		public StringFormatter StringFormatter { private get; set; }
		
		[Inject]
		public HeroLevelCostsService HeroLevelCostsService { private get; set; }
		
		[Inject]
		public CurrenciesConfigurationDataService CurrenciesConfigurationDataService { private get; set; }
		
		[Inject]
		public ThrottleLookup ThrottleLookup { private get; set; }

		protected CollectionScreenConfig CollectionScreenConfig;
		protected CollectionScreenView CollectionScreenView;
		protected CollectionScreenCollectionPanelView CollectionScreenCollectionPanelView;
			
		/// <summary>
		/// Ids of owned cards that had NewCopies &gt; 0 under "collection" when captured.
		/// CaptureDisplayedNewCards only adds to this set and nothing in this class removes ids, so
		/// after a faction switch it holds the new cards of both factions.
		/// </summary>
		private readonly HashSet<int> DisplayedNewCards = new HashSet<int>();
		/// <summary>
		/// Holds the same shard widgets as the panel; UpdateHeroShards clears both together before
		/// rebuilding.
		/// </summary>
		private readonly List<FancyHeroShardWidgetItem> HeroShardItems = new List<FancyHeroShardWidgetItem>();
		/// <summary>
		/// The pending faction-switch coroutine, kept so a later switch or OnRemove can stop it; it
		/// is null when no switch is loading.
		/// </summary>
		private IEnumerator FactionSwitchUnloadAndLoadEnumerator;
        private FactionType SelectedFaction;
		/// <summary>
		/// True from HandleFactionChanged until the sprite-load callback runs; while it is set,
		/// OnBackButtonPressed does nothing.
		/// </summary>
		private bool SwitchingFactions;
		
		public override void SetConfig(CardScreenConfig config)
		{
			base.SetConfig(config);
			// Throws InvalidCastException for any other config type; the faction is copied to
			// DataProvider so that counts built from the provider use it.
			CollectionScreenConfig = (CollectionScreenConfig)config;
			DataProvider.Faction = CollectionScreenConfig.Faction;
		}

		public override void SetDeckEditorView(CardScreenView view, DeckEditorInstantiatingView owningView)
		{
			// The casts and SelectedFaction are set, and the hero-level pool is configured, before
			// the base call; listeners, new-card capture and labels follow it.
			CollectionScreenView = (CollectionScreenView) view;
			SelectedFaction = CollectionScreenConfig.Faction;
			CollectionScreenCollectionPanelView = (CollectionScreenCollectionPanelView) CollectionScreenView.CardScreenPanelManager;
			SetupAdditionalViewConfiguration(); 
			base.SetDeckEditorView(view, owningView);
			CollectionScreenView.OnFactionSelectButtonTapped.AddListener(HandleFactionChanged);
			CollectionScreenView.OnDecksButtonTapped.AddListener(HandleDeckButtonTapped);
			CollectionScreenCollectionPanelView.OnHeroIconTapped.AddListener(HandleHeroIconTapped);
			// Takes the snapshot of new cards that leaving via the back button will mark as seen.
			CaptureDisplayedNewCards();
			SetCardCountLabels();
			SetupViewForFaction(SelectedFaction);
			
			
			// Badges for both factions are computed on open; a later faction switch hides only the
			// badge of the faction being left.
			ShowNewMarkerForFactionButton(FactionType.Plants, true);
			ShowNewMarkerForFactionButton(FactionType.Zombies, true);
			
			SellAllCardsSucceededSignal.AddListener(OnSellAllCardsSucceeded);
			CollectionScreenCollectionPanelView.SellAllExcessCardsWidgetHolder.SellButton.TapSignal.AddListener(OnSellAllExcessCardsButtonTapped);
			SetUpSellAllExcessCardsWidget();
		}

		public override void OnScreenFocus(bool gainedFocus)
		{
			// Losing focus disables search input; regaining focus re-reads hero ownership from the
			// inventory and redraws hero icons and the owned/total count.
			base.OnScreenFocus(gainedFocus);
			if(!gainedFocus)
			{
				CollectionScreenView.DisableSearchInput();
			}
			else
			{
				UpdateHeroVisuals(SelectedFaction);
			}
		}

		public override void OnRemove()
		{
			// Also stops any pending faction-switch coroutine so it does not keep running after
			// removal.
			base.OnRemove();
			SellAllCardsSucceededSignal.RemoveListener(OnSellAllCardsSucceeded);
			StopFactionSwitchCoroutine();
		}
		
		private void OnSellAllCardsSucceeded()
		{
			CollectionScreenCollectionPanelView.SetSellAllCardsWidgetViewVisible(false);
		}
		
		private void OnSellAllExcessCardsButtonTapped()
		{
			ShowRecycleExtraCardsScreenSignal.Dispatch();
		}

		/// <summary>
		/// Example: excess counts {101: 2, 205: 1} with CraftingSell 5 and 50 give 3 cards and 2*5
		/// + 1*50 = 60, so the sell label shows 3 and the spark label "+60". An empty dictionary
		/// gives 0, and the widget is hidden.
		/// </summary>
		private void SetUpSellAllExcessCardsWidget()
		{
			Dictionary<int, int> excessCardsDictionary = ExcessCardsDataProvider.GetExcessCardCounts();
			int totalExcessCards = GetTotalExcessCards(excessCardsDictionary);
			int totalSparkValueOfExcessCards = GetTotalSparkValueOfExcessCards(excessCardsDictionary);

			if(totalExcessCards > 0)
			{
				CollectionScreenCollectionPanelView.SetSellAllCardsWidgetViewVisible(true);
				LocalizedTextSetter sellButtonLabel = CollectionScreenCollectionPanelView.SellAllExcessCardsWidgetHolder.SellButtonLabel;
				string localizedSellButtonText = LocalizationMapper.TranslateString(sellButtonLabel.Key);
				// The localized label text is used as a format string, with the formatted
				// excess-card count as {0}.
				sellButtonLabel.SetText(string.Format(localizedSellButtonText, StringFormatter.FormatAsStoreNumber(totalExcessCards)));
				LocalizedTextSetter sparkAmountLabel = CollectionScreenCollectionPanelView.SellAllExcessCardsWidgetHolder.SparkAmountLabel;
				sparkAmountLabel.SetText("+" + StringFormatter.FormatAsStoreNumber(totalSparkValueOfExcessCards));
			}
			else
			{
				CollectionScreenCollectionPanelView.SetSellAllCardsWidgetViewVisible(false);
			}
		}
		
		private int GetTotalExcessCards(Dictionary<int, int> excessCardsDictionary)
		{
			int totalExcessCards = 0;
			foreach(KeyValuePair<int, int> excessCardAmount in excessCardsDictionary)
			{
				totalExcessCards += excessCardAmount.Value;
			}
			return totalExcessCards;
		}
		
		/// <summary>
		/// Sums CraftingSell multiplied by the excess count over every entry, looking each card up
		/// by id.
		/// </summary>
		private int GetTotalSparkValueOfExcessCards(Dictionary<int, int> excessCardsDictionary)
		{
			int totalSparkValueOfExcessCards = 0;
			foreach(KeyValuePair<int, int> excessCardAmount in excessCardsDictionary)
			{
				int cardId = excessCardAmount.Key;
				int numberOfExcessCard = excessCardAmount.Value;
				CardData cardData = CardDataProvider.GetCardData(cardId);
				totalSparkValueOfExcessCards += cardData.CraftingSell * numberOfExcessCard;
			}
			return totalSparkValueOfExcessCards;
		}

		protected override CardScreenDataProvider GetCardScreenDataProvider()
		{
			return DataProvider;
		}

		/// <summary>
		/// With shouldShow false, this pushes a count of 0, rarity R0 and a hidden marker, which
		/// clears the badge. Otherwise it sums NewCopies over the faction's new cards and keeps the
		/// rarity with the highest RarityUtils sorting order. For example, two new copies of one
		/// card and one of a lower-sorted card give a count of 3 with the first card's rarity.
		/// </summary>
		private void ShowNewMarkerForFactionButton(FactionType faction, bool shouldShow)
		{
			int totalCardsOfFaction = 0;
			RarityValue highestRarity = RarityValue.R0;
			bool shouldShowMarker = false;
			if(shouldShow)
			{
				Dictionary<int, NewCardData> allNewCards = NewCardDataProvider.GetAllNewCardDataForLocation("collection");
				foreach(KeyValuePair<int, NewCardData> newCardData in allNewCards)
				{
					int cardId = newCardData.Key;
					NewCardData newCardsInfo = newCardData.Value;
					// Null entries in the new-card map are skipped rather than counted.
					if(newCardsInfo == null)
					{
						continue;
					}
					CardData cardData = CardDataProvider.GetCardData(cardId);
					FactionType tempFactionType = cardData.Faction;
					if(tempFactionType == faction)
					{
						totalCardsOfFaction += newCardsInfo.NewCopies;
						int cardPriority = RarityUtils.GetSortingOrder((RarityValue)cardData.Rarity);
						int currentRarityPriority = RarityUtils.GetSortingOrder(highestRarity);
						// The comparison is strict, so on equal sorting order the rarity found
						// first is kept.
						if(cardPriority > currentRarityPriority)
						{
							highestRarity = (RarityValue)cardData.Rarity;
						}
					}
				}
				// The badge shows only when there is at least one new copy and the best rarity
				// reaches the view's minimum, compared as enum values.
				if(totalCardsOfFaction > 0 && highestRarity >= CollectionScreenView.MinimumRarityToShowButtonBadge)
				{
					shouldShowMarker = true;
				}
			}
			CollectionScreenView.SetFactionNewBadge(faction, totalCardsOfFaction, highestRarity, shouldShowMarker);
		}

		private void HandleHeroIconTapped(string tappedHeroId)
		{
			// With the HeroLevels throttle enabled, a hero tap opens the hero inspection screen;
			// otherwise it opens the card inspection overlay.
			if (ThrottleLookup.IsThrottleEnabled(GatsFeatureToggleKeys.HeroLevels))
			{
				ShowHeroInspectionScreenSignal.Dispatch(tappedHeroId);
				return;
			}
			
			ShowCardInspectionOverlayForHero(tappedHeroId);
		}
		
		private void ShowCardInspectionOverlayForHero(string tappedHeroId)
		{
			// The overlay pages through every hero of the selected faction in panel order,
			// starting at the tapped one; FindIndex gives -1 if the id is not in that list.
			List<string> heroIdsInDisplayOrder = CollectionScreenCollectionPanelView.GetHeroIdsInDisplayOrder(SelectedFaction);
			int initialItemIndex = heroIdsInDisplayOrder.FindIndex(arg => arg == tappedHeroId);

			List<InspectionItem> itemsToBeViewed = new List<InspectionItem>();
			foreach (string heroId in heroIdsInDisplayOrder)
			{
				itemsToBeViewed.Add(new InspectionItem(heroId));
			}
			
			CardInspectionOverlayConfig config = new CardInspectionOverlayConfig
			{
				ItemsToBeViewed = itemsToBeViewed,
				InitiallyViewedItemIndex = initialItemIndex,
				ShowCrafting = false,
				Wrapping = false,
				LockUnownedHeroes = true,
				AllowHeroPurchase = true
			};
			
			ShowCardInspectionOverlaySignal.Dispatch(config);
		}

        private void HandleFactionChanged(FactionType faction)
        {
	        // Tapping the faction already shown does nothing.
	        if (faction == DataProvider.Faction)
	        {
		        return;
	        }
	        SwitchingFactions = true;
	        // The search filter is reset so the new faction's cards are not filtered by the
	        // previous text.
	        CurrentFilter = string.Empty;
	        UpdateFilterViewState();
	        SelectedFaction = faction;
			// The provider's faction must change before the coroutine calls
			// CardCounts.BuildFromDeckDataProvider, which reads it.
			DataProvider.Faction = faction;
			SetupViewForFaction(faction);
			// This is the faction being left, whose badge is hidden.
			FactionType otherViewFaction = (faction == FactionType.Plants) ? FactionType.Zombies : FactionType.Plants;
			ShowNewMarkerForFactionButton(otherViewFaction, false);
			// Views and sprite caches are cleared and input is disabled until
			// OnAllCardSpritesLoadedForFactionSwitch refills the panel.
			CollectionScreenCollectionPanelView.ClearAllCardViews();
            CollectionCardFrameViewPool.RemoveSpritesFromCards();
            CardSpriteCache.CancelOutstandingLoads();
            CardSpriteCache.ClearCache();
			CollectionScreenCollectionPanelView.SetInteractionEnabled(false);
			// A previous switch's coroutine is stopped first, so only the latest faction's load
			// continues.
			StopFactionSwitchCoroutine();
			FactionSwitchUnloadAndLoadEnumerator = UnloadResourcesAndLoadNextFactionAssets();
			
			CoroutineRunner.StartCoroutine(FactionSwitchUnloadAndLoadEnumerator);
        }

		private void StopFactionSwitchCoroutine()
		{
			// When nothing is pending, this does nothing; clearing the field makes a second call
			// do nothing.
			if(FactionSwitchUnloadAndLoadEnumerator != null)
			{
				CoroutineRunner.StopCoroutine(FactionSwitchUnloadAndLoadEnumerator);
				FactionSwitchUnloadAndLoadEnumerator = null;
			}	
		}
		
		private void CaptureDisplayedNewCards()
		{
			// Checks every owned card type in CardCounts and adds those with new copies; ids
			// already present are unaffected, because it is a set.
			HashSet<int> allCardsInCollection = CardCounts.GetCardTypes(CardLocation.Owned);
			foreach(int cardId in allCardsInCollection)
			{
				NewCardData newCardInfo = NewCardDataProvider.GetNewCardInfo("collection", cardId);
				if(newCardInfo.NewCopies > 0)
				{
					DisplayedNewCards.Add(cardId);
				}
			}
		}
		
		private void MarkAllVisibleCardsAsSeen()
		{
			// Clears the "collection" record for every captured id, then persists once, and only
			// if there was at least one.
			foreach(int cardId in DisplayedNewCards)
			{
				NewCardDataProvider.ClearNewCardRecord("collection", cardId);
			}

			if(DisplayedNewCards.Count > 0)
			{
				NewCardDataProvider.PersistChanges();
			}
		}

        private IEnumerator UnloadResourcesAndLoadNextFactionAssets()
		{
			// Waits for unused assets to unload, after the sprite cache was cleared, before
			// rebuilding counts for the new faction and requesting its sprites.
			yield return ResourceLoader.UnloadUnusedAssets();
			CardCounts.BuildFromDeckDataProvider(DataProvider);
			SetCardCountLabels();
			CaptureDisplayedNewCards();
            // Loading completes through OnAllCardSpritesLoadedForFactionSwitch, not by this
            // coroutine resuming.
            CardSpriteCache.LoadSpritesAsync(CardCounts.GetAllCardTypes(), OnAllCardSpritesLoadedForFactionSwitch);
		}
		
		private void HandleDeckButtonTapped()
		{
			// Opens the deck selector on the current faction, with deck deletion, deck creation
			// and selection of invalid custom decks enabled.
			FancyDeckSelectorScreenContext data = new FancyDeckSelectorScreenContext
			{
				StartingFaction = SelectedFaction,
				SingleTapShowsInfo = true,
				EnableDelete = true,
				EnableCreateNewDeck = true,
				EnableInvalidCustomDeckSelection = true
			};
			ShowDeckSelectorScreenSignal.Dispatch(data);
		}

		private void OnAllCardSpritesLoadedForFactionSwitch()
		{
			// The field is cleared first so StopFactionSwitchCoroutine no longer targets the
			// finished switch.
			FactionSwitchUnloadAndLoadEnumerator = null;
			ClearAllCardViews();
			AddAllCardsToView();
			CollectionScreenCollectionPanelView.SetInteractionEnabled(true);
			// This re-enables the back button.
			SwitchingFactions = false;
		}

		private void HandleHeroColorTapped(CardColor cardColor)
		{
			ShowCardColorDescriptionSignal.Dispatch(cardColor);
		}

		private void SetupViewForFaction(FactionType faction)
		{
			CollectionScreenCollectionPanelView.SetFaction(faction);
			ApplyAutoGuiToHeroIcons(); 
			UpdateHeroVisuals(faction);
			if (ThrottleLookup.IsThrottleEnabled(GatsFeatureToggleKeys.HeroLevels))
			{
				UpdateHeroShards(faction);
			}
		}

		private void UpdateHeroVisuals(FactionType faction)
		{
			// Only heroes of the given faction are counted and updated. For example, 4 heroes with
			// 3 owned set the Superpower header to "3/4".
			PlayerInventory inventory = PlayerInventoryHolder.GetLocalPlayerInventory();
			List<string> heroIds = HeroDataService.GetAllHeroIds();
			int heroCount = 0;
			int ownedHeroCount = 0;
			for (int i = 0; i < heroIds.Count; i++)
			{
				string heroId = heroIds[i];
				HeroConfig heroConfig = HeroDataService.GetHero(heroId);
				if (heroConfig.Faction == faction)
				{
					heroCount++;
					bool heroOwned = PlayerInventoryUtility.HasHero(heroId, inventory.Heroes);
					ownedHeroCount += heroOwned ? 1 : 0;
					CollectionScreenCollectionPanelView.SetHeroIconState(heroId, heroOwned ? DeckHeaderHeroSelectionPanelView.HeroIconState.Enabled : DeckHeaderHeroSelectionPanelView.HeroIconState.Locked, true);
					if (ThrottleLookup.IsThrottleEnabled(GatsFeatureToggleKeys.HeroLevels))
					{
						SetupShardProgressForHero(heroId);
					}
				}
			}
			CollectionScreenView.CardScreenPanelManager.SetHeaderCardCount(CardLocation.Superpower, string.Format("{0}/{1}", ownedHeroCount, heroCount));
		}

		private void ApplyAutoGuiToHeroIcons()
		{
			// Passing true includes inactive buttons, so sound handlers also reach hero icons that
			// are currently hidden.
			UnityEngine.UI.Button[] heroIconButtons = CollectionScreenCollectionPanelView.gameObject.GetComponentsInChildren<UnityEngine.UI.Button>(true);
			AutoGUISoundEventGenerator.AddHandlersForButtons(heroIconButtons, "CollectionScreen");
		}

		private void SetCardCountLabels()
		{
			// The Owned header shows total copies, while the Unowned header shows distinct card
			// types.
			CollectionScreenView.CardScreenPanelManager.SetHeaderCardCount(CardLocation.Owned, CardCounts.GetCardCount(CardLocation.Owned).ToString());
			CollectionScreenView.CardScreenPanelManager.SetHeaderCardCount(CardLocation.Unowned, CardCounts.GetCardTypeCount(CardLocation.Unowned).ToString());
			HashSet<int> ownedCards = CardCounts.GetCardTypes(CardLocation.Owned);
			bool hasNewCards = false;
			foreach(int cardId in ownedCards)
			{
                // Once one new card is found, the short-circuit skips the provider lookup for the
                // remaining cards.
                hasNewCards = hasNewCards || NewCardDataProvider.GetNewCardInfo("collection", cardId).NewCopies > 0;
			}
			CollectionScreenCollectionPanelView.SetHasNewCards(hasNewCards);
		}

		protected override int GetGroupIndexForCard(int cardId, CardLocation cardLocation)
		{
			// Newness is checked against Owned whatever location is passed; a new card goes to the
			// new-cards group, and any other card goes to its color group for the given location.
			if (IsNewCard(cardId, CardLocation.Owned))
			{
				return CollectionScreenCollectionPanelView.GetGroupIndexForNewCards();
			}

			CardData cardData = CardDataProvider.GetCardData(cardId);
			return CollectionScreenCollectionPanelView.GetGroupIndexForColor(cardData.Color, cardLocation);
		}

		protected override void HandleCardLongPress(FancyPanelItemHandle cardHandle)
		{
			base.HandleCardLongPress(cardHandle);
			// A long press behaves like tapping the Info button.
			HandleCardButtonTapped(cardHandle, CollectionCardButtonUnderlayView.ButtonStyleType.Info);
		}

		protected override void HandleCardButtonTapped(FancyPanelItemHandle cardHandle, CollectionCardButtonUnderlayView.ButtonStyleType buttonType)
		{
			base.HandleCardButtonTapped(cardHandle, buttonType);

			switch (buttonType)
			{
				case CollectionCardButtonUnderlayView.ButtonStyleType.Info:
            GenericSoundSignal.Dispatch(GenericSoundData.GetInstance(CollectionScreenView.InfoTappedAudioEvent));
					ShowCardInspectionOverlaySignal.Dispatch(GetCardInspectionConfig(cardHandle));
					break;
				// Any button type other than Info throws, after the base handler has already run.
				default:
					throw new ArgumentOutOfRangeException();
			}
		}

		protected override void RebuildCardsAfterInventoryChange()
		{
			base.RebuildCardsAfterInventoryChange();

			// CaptureDisplayedNewCards only adds ids, so the symmetric difference is the set of
			// cards that became new since the last capture. For example, {7} becoming {7, 9} gives
			// {9}. Each such card's owned view is removed and re-added so it picks up the new
			// marker and group.
			HashSet<int> originalNewCards = new HashSet<int>(DisplayedNewCards);
			CaptureDisplayedNewCards();
			originalNewCards.SymmetricExceptWith(DisplayedNewCards);
			foreach (int cardId in originalNewCards)
			{
				FancyPanelItemHandle itemHandle = CardViews.FindHandleForCardIdInLocation(cardId, CardLocation.Owned);
				RemoveCardView(itemHandle);
				AddNewCardViewToLocation(cardId, CardLocation.Owned);
			}

			// The owned location is re-sorted only when at least one view was replaced.
			if (originalNewCards.Count > 0)
			{
				SortCardsInLocation(CardLocation.Owned);
			}
			
			SetCardCountLabels();
			SetUpSellAllExcessCardsWidget();
		}

		protected override bool IsNewCard(int cardId, CardLocation cardLocation)
		{
            // cardLocation is ignored, because newness is tracked only under "collection".
            NewCardData newCardData = NewCardDataProvider.GetNewCardInfo("collection", cardId);
			return newCardData.NewCopies > 0;
		}

		protected override string GetNewMarkerTextOverride(int cardId, CardLocation cardLocation)
		{
            NewCardData newCardData = NewCardDataProvider.GetNewCardInfo("collection", cardId);
			// A brand-new card gets an empty override, while a card that gained copies gets, for
			// example, "+2".
			return newCardData.IsBrandNew ? string.Empty : string.Format(NEW_MARKER_FORMAT_STRING, newCardData.NewCopies);
		}
		
		protected override void OnBackButtonPressed()
		{
			// Back is ignored while a faction switch is loading; otherwise the captured new cards
			// are marked seen before the base handling.
			if(SwitchingFactions)
			{
				return;
			}
			MarkAllVisibleCardsAsSeen();
			base.OnBackButtonPressed();
		}

		protected override void SortCardsInLocation(CardLocation cardLocation)
		{
			base.SortCardsInLocation(cardLocation);

			// For the owned location, the new-cards group is also sorted, using the view's
			// NewGroupSortOrder.
			if (cardLocation == CardLocation.Owned)
			{
				DeckEditorCardSorter cardSorter = new DeckEditorCardSorter(CardDataProvider, LocalizationMapper, CollectionScreenView.NewGroupSortOrder);
				CollectionScreenCollectionPanelView.SortNewGroup(cardSorter);
			}
		}

		private void SetupAdditionalViewConfiguration()
		{
			if (ThrottleLookup.IsThrottleEnabled(GatsFeatureToggleKeys.HeroLevels))
			{
				RectTransform shardTransformPrototype = CollectionScreenCollectionPanelView.HeroShardGroupPrefab.HeroShardPrefab.GetComponent<RectTransform>();
				// Shard items are pooled from the shard prefab's RectTransform, with callbacks
				// that do nothing.
				DelegateBasedFancyPanelPooler heroShardsPool = new DelegateBasedFancyPanelPooler(shardTransformPrototype, arg => { }, arg => { }, arg => { });

				CollectionScreenCollectionPanelView.SetupViewForHeroLevels(heroShardsPool);
			}
		}

		private void SetupShardProgressForHero(string heroId)
		{			
			HeroLevelInfo heroLevelInfo = HeroLevelCostsService.GetCostsForNextLevelUpgrade(heroId);
			// When there are no next-level costs, the bar gets 0 and 0 with 1 as the required
			// total.
			if (heroLevelInfo.NextLevelCosts == null)
			{
				CollectionScreenCollectionPanelView.SetHeroProgressBarState(heroId, 0, 0, 1);
			}
			else
			{
				CollectionScreenCollectionPanelView.SetHeroProgressBarState(heroId, heroLevelInfo.NextLevelCosts.Progress.NonWildShardsAvailableForLevel, heroLevelInfo.NextLevelCosts.Progress.TotalShardsAvailableForLevel, heroLevelInfo.NextLevelCosts.Progress.TotalShardsRequiredForLevel);
			}
		}

		private void UpdateHeroShards(FactionType faction)
		{
			// The shard widgets are rebuilt from scratch on each faction setup: one per currency
			// in the faction's shard group, each showing the player's balance.
			CollectionScreenCollectionPanelView.ClearAllHeroShardItems();
			HeroShardItems.Clear();
			
			List<Currency> shardConfig = GetShardCurrenciesForFaction(faction);

			PlayerInventory inventory = PlayerInventoryHolder.GetLocalPlayerInventory();
			for (int i = 0; i < shardConfig.Count; i++)
			{
				Currency shardCurrency = shardConfig[i];

				FancyHeroShardWidgetData configData = CreateConfigForHeroShardItem(inventory, shardCurrency);
				FancyHeroShardWidgetItem item = CollectionScreenCollectionPanelView.CreateHeroShardItem(configData);
				HeroShardItems.Add(item);

				CollectionScreenCollectionPanelView.AddHeroShardItem(item);
			}
		}

		private FancyHeroShardWidgetData CreateConfigForHeroShardItem(PlayerInventory inventory, Currency currency)
		{
			int amount = CurrencyUtilities.GetCurrentCurrencyBalance(currency, inventory.Currencies);

			FancyHeroShardWidgetData data = new FancyHeroShardWidgetData
			{
				HeroShardId = currency,
				Count = amount,
				Showing = true
			};

			return data;
		}

		private List<Currency> GetShardCurrenciesForFaction(FactionType faction)
		{
			CurrenciesConfig currencyConfig = CurrenciesConfigurationDataService.GetCurrenciesConfiguration();
			string groupId = faction == FactionType.Plants ? PLANT_SHARD_CURRENCY_GROUP : ZOMBIE_SHARD_CURRENCY_GROUP;
			// The dictionary indexer throws KeyNotFoundException if the configuration lacks the
			// group.
			return currencyConfig.groups[groupId];
		}
	}
}
