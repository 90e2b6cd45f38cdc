/*
 * Drives a deck selector screen: it lists each hero of the context's starting faction with a
 * header, that hero's recipe decks and, if the hero is owned, the player's custom decks plus an
 * optional create-new widget. OnRegister builds the header and group layout once, then fills the
 * groups with widgets. Whenever inventory or new-card data changes, the widgets are cleared and
 * refilled into the same layout. Taps are routed through context flags (FlippyTappy,
 * SingleTapShowsInfo) to the abstract handlers that subclasses implement. Delete mode and the deck
 * counter are kept in step with the custom deck count after every fill.
 */
using System;
using System.Collections.Generic;
using BravoNor.Common;
using BravoNor.Core.Data;
using BravoNor.Core.Services;
using BravoNor.DeckRecipes;
using BravoNor.Decks;
using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Engine.Data;
using BravoNor.Game;
using BravoNor.Inventory;
using BravoNor.ScheduledEvents;
using BravoNor.UI;
using BravoNor.UI.FancyDeckSelector;
using BravoNor.Utilities;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace BravoNor.DeckSelector {
	/// <summary>
	/// Subclasses supply the selected deck id, what each tap does and how the screen closes; this
	/// base class owns layout, refresh and tap routing.
	/// </summary>
	public abstract class FancyDeckSelectorScreenMediatorBase : Mediator {

		private const string DECK_COUNTER_FORMAT_STRING = "{0} / {1}";

		[Inject]
		public FancyDeckSelectorScreenView View { protected get; set; }
		[Inject]
		public HeroDataService HeroDataService { protected get; set; }
		[Inject]
		public LocalizationMapper LocalizationMapper { protected get; set; }
		[Inject]
		public PlayerDeckProvider PlayerDeckProvider { protected get; set; }
		[Inject]
		public PlayerInventoryHolder PlayerInventoryHolder { protected get; set; }
		[Inject]
		public ScheduledEventsUtility ScheduledEventsUtility { protected get; set; }
		[Inject]
		public ScheduledEventBoostProvider ScheduledEventBoostProvider { private get; set; }
		[Inject]
		public ScheduledEventBoostsUpdatedSignal ScheduledEventBoostsUpdatedSignal { private get; set; }
		[Inject]
		public DeckSelectorDeckOrderGenerator DeckSelectorDeckOrderGenerator { protected get; set; }
		[Inject]
		public DeckRecipeProvider DeckRecipeProvider { protected get; set; }
		[Inject]
		public FancyDeckWidgetDataFactory FancyDeckWidgetDataFactory { protected get; set; }
		[Inject]
		public PlayerInventoryModifiedSignal PlayerInventoryModifiedSignal { protected get; set; }
		[Inject]
		public AutoGUISoundEventGenerator AutoGUISoundEventGenerator { protected get; set; }
		[Inject]
		public RecipeDeckAssociator RecipeDeckAssociator { protected get; set; }
		[Inject]
		public RecipeDeckBuilder RecipeDeckBuilder { protected get; set; }
		[Inject]
		public SelectedDeckProvider SelectedDeckProvider { protected get; set; }
		[Inject]
		public NewCardDataChangedInLocationSignal NewCardDataChangedInLocationSignal { private get; set; }

		/// <summary>
		/// Created in OnRegister by the view; every widget, header and group handle below lives
		/// inside it.
		/// </summary>
		protected BravoNor.UI.FancyDeckSelector.FancyDeckSelectorView DeckSelector;
		/// <summary>
		/// Built once in OnRegister; its per-hero entries survive refills, while its id-to-widget
		/// maps are emptied and refilled.
		/// </summary>
		protected BuiltDeckSelectorElements DeckSelectorElements;
		/// <summary>
		/// Mirrored into the view and into every custom deck widget's delete button; newly added
		/// widgets copy it, so a refill during delete mode keeps the buttons shown.
		/// </summary>
		private bool DeleteModeActive;

		protected abstract string GetCurrentlySelectedDeckId();
		protected abstract void HandleHeroHeaderTapped(string heroId);
		protected abstract void HandleRecipeViewTapped(DeckRecipeDefinition recipeDefinition);
		protected abstract void HandleRecipeSelectTapped(DeckRecipeDefinition recipeDefinition);
		protected abstract void HandleCreateNewDeckTapped(string heroId);
		protected abstract void HandleDeckSelectTapped(string deckId);
		protected abstract void HandleDeckEditTapped(string deckId);
		protected abstract void HandleDeleteDeckTapped(string deckId);
		protected abstract void HandleDeleteDeckYes(string deckId);
		protected abstract void CloseScreen();

		public override void OnRegister() {
			View.OnCloseButtonTappedSignal.AddListener(HandleCloseTapped);
			View.OnDeleteButtonTappedSignal.AddListener(HandleDeleteTapped);
			View.HeroQuickJumpBar.OnHeroIconTapped.AddListener(HandleQuickJumpIconTapped);

			// Must run before the selector listeners below and before any layout building, since
			// all of them use DeckSelector.
			DeckSelector = View.InstantiateAndAttachSelector();

			DeckSelector.OnUserTappedOutsidePanel.AddListener(HandleUserTappedOutsidePanel);
			DeckSelector.OnUserStartedScrolling.AddListener(HandleUserStartedScrolling);
			DeckSelector.OnPooledObjectCreated.AddListener(ApplyAutoGui);

			ScheduledEventBoostsUpdatedSignal.AddListener(HandleScheduledEventBoostsUpdated);
			NewCardDataChangedInLocationSignal.AddListener(HandleNewCardDataChanged);
			PlayerInventoryModifiedSignal.AddListener(HandlePlayerInventoryModified);
			View.SetDeleteButtonVisibility(View.GetContext().EnableDelete);
			View.SetBackgroundFadeVisibility(View.GetContext().ShowBackgroundFade);
			View.SetDeleteMode(false);

			// One layout list feeds the build, the fill and the jump bar, so all three agree on
			// hero order.
			List<HeroAndDeckLists> deckSelectorLayout = DeckSelectorDeckOrderGenerator.GenerateDeckSelectorLayout(
				View.GetContext().StartingFaction);
			BuildHeroJumpBar(View.GetContext().StartingFaction);
			// Has to precede FillDeckSelector, which looks up each hero in HeroToElements and
			// would throw KeyNotFoundException for a hero with no built entry.
			DeckSelectorElements = BuildDeckSelectorLayout(deckSelectorLayout);
			FillDeckSelector(deckSelectorLayout);
			FillHeroJumpBar(deckSelectorLayout);
			FillDeckCounter();
			SetDeleteButtonInteractable();
		}

		public override void OnRemove() {
			DeckSelector.OnUserTappedOutsidePanel.RemoveListener(HandleUserTappedOutsidePanel);
			DeckSelector.OnUserStartedScrolling.RemoveListener(HandleUserStartedScrolling);
			DeckSelector.OnPooledObjectCreated.RemoveListener(ApplyAutoGui);

			ScheduledEventBoostsUpdatedSignal.RemoveListener(HandleScheduledEventBoostsUpdated);
			NewCardDataChangedInLocationSignal.RemoveListener(HandleNewCardDataChanged);
			PlayerInventoryModifiedSignal.RemoveListener(HandlePlayerInventoryModified);
		}

		/// <summary>
		/// Pooled widgets are created lazily while scrolling, so sound handlers are attached as
		/// each one appears rather than once up front.
		/// </summary>
		private void ApplyAutoGui(RectTransform rectTransform) {
			AutoGUISoundEventGenerator.AddHandlersForGameObjectsInHierarchy(rectTransform.gameObject, "DeckSelectorScreen");
		}

		/// <summary>
		/// For each hero it adds a header and then two empty groups, recipes first and custom decks
		/// second, so recipes show above custom decks. A repeated hero id would add a second header
		/// but overwrite the map entry. A spacer closes the list so the last group can scroll clear
		/// of the bottom.
		/// </summary>
		private BuiltDeckSelectorElements BuildDeckSelectorLayout(IEnumerable<HeroAndDeckLists> heroesAndDecks) {
			BuiltDeckSelectorElements builtElements = new BuiltDeckSelectorElements();

			foreach (HeroAndDeckLists heroAndDeck in heroesAndDecks) {
				BuiltDeckSelectorElementsForHero builtElementsForHero = new BuiltDeckSelectorElementsForHero();
				builtElements.HeroToElements[heroAndDeck.HeroId] = builtElementsForHero;

				string heroId = heroAndDeck.HeroId;
				FancyDeckSelectorAddedItem<FancyDeckSelectorHeaderItem> addedHeader = AddHeaderForHero(heroId);
				// heroId is copied into a loop-local string so each header's lambda reports its
				// own hero.
				addedHeader.Item.OnWidgetTappedSignal.AddListener(() => HandleHeroHeaderTapped(heroId));
				builtElementsForHero.HeaderItem = addedHeader.Item;
				builtElementsForHero.HeaderItemHandle = addedHeader.Handle;
				builtElementsForHero.RecipeGroup = DeckSelector.AddDeckWidgetGroup();
				builtElementsForHero.CustomDeckGroup = DeckSelector.AddDeckWidgetGroup();
			}

			DeckSelector.AddSpacer(View.BottomSpacerAmount);

			return builtElements;
		}

		private void BuildHeroJumpBar(FactionType startingFaction) {
			View.HeroQuickJumpBar.ConfigureViewForFaction(startingFaction);
			AutoGUISoundEventGenerator.AddHandlersForGameObjectsInHierarchy(View.HeroQuickJumpBar.gameObject, "DeckSelectorScreen");
		}

		/// <summary>
		/// Called again on every refill so a newly acquired hero's icon turns from Locked to
		/// Enabled.
		/// </summary>
		private void FillHeroJumpBar(IEnumerable<HeroAndDeckLists> heroesAndDecks) {
			foreach (HeroAndDeckLists heroAndDeck in heroesAndDecks) {
				bool playerHasHero = PlayerInventoryUtility.HasHero(heroAndDeck.HeroId,
					PlayerInventoryHolder.GetLocalPlayerInventory().Heroes);

				View.HeroQuickJumpBar.SetIconState(heroAndDeck.HeroId, playerHasHero
					? DeckHeaderHeroSelectionPanelView.HeroIconState.Enabled
					: DeckHeaderHeroSelectionPanelView.HeroIconState.Locked, true);
			}
		}

		private void FillDeckCounter() {
			// The count is of the context's starting faction, the one the screen lists.
			int customDeckCount = PlayerDeckProvider.GetCustomDeckCount(View.GetContext().StartingFaction);

			// Example: 18 custom decks with a limit of 20 gives "18 / 20" and 2 slots left; with a
			// threshold of 3 the counter shows in the under-limit color, and at 20 decks the slots
			// left are 0 and it switches to the over-limit color.
			string counterText = string.Format(DECK_COUNTER_FORMAT_STRING, customDeckCount, PlayerDeckProvider.GetCustomDeckLimit());
			View.SetDeckCounterLabel(counterText);

			int numSlotsLeft = PlayerDeckProvider.GetCustomDeckLimit() - customDeckCount;
			// Strictly less than: with a threshold of 3, the counter is hidden at 3 slots left and
			// shown from 2 down.
			bool showCounter = numSlotsLeft < View.ShowDeckCounterWhenThisCloseToLimit;
			bool isOverLimit = numSlotsLeft <= 0;
			Color color = isOverLimit ? View.DeckCounterOverLimitColor : View.DeckCounterUnderLimitColor;

			View.SetDeckCounterVisibility(showCounter);
			View.SetDeckCounterColor(color);
		}

		private void SetDeleteButtonInteractable() {
			if (View.IsDeleteModeEnabled()) {
				// Don't want the button to be disabled when the player's trying to turn OFF delete mode
				return;
			}

			// Outside delete mode the button is enabled only if the starting faction has at least
			// one custom deck.
			int customDeckCount = PlayerDeckProvider.GetCustomDeckCount(View.GetContext().StartingFaction);
			View.SetDeleteButtonInteractable(customDeckCount != 0);
		}

		private void ClearDeckSelector() {
			// Only the widgets inside each hero's two groups are emptied, and the id-to-widget maps
			// with them. Headers, group handles and the HeroToElements map stay, so a refill can
			// reuse them without rebuilding the layout.
			foreach (BuiltDeckSelectorElementsForHero builtElementsForHero in DeckSelectorElements.HeroToElements.Values) {
				FancyPanel customDeckGroup = DeckSelector.ScrollRect.FindContentPanel(builtElementsForHero.CustomDeckGroup);
				customDeckGroup.Clear();
				FancyPanel recipeDeckGroup = DeckSelector.ScrollRect.FindContentPanel(builtElementsForHero.RecipeGroup);
				recipeDeckGroup.Clear();
				builtElementsForHero.AddedCustomDecks.Clear();
				builtElementsForHero.AddedRecipes.Clear();
			}
			DeckSelectorElements.AddedDeckIdToItem.Clear();
			DeckSelectorElements.AddedDeckRecipeIdToItem.Clear();
		}

		/// <summary>
		/// Widgets go into groups built by BuildDeckSelectorLayout; a hero in this list that was
		/// not in the original layout makes the dictionary lookup throw. Recipe widgets are added
		/// for every hero, custom decks only for owned heroes.
		/// </summary>
		private void FillDeckSelector(List<HeroAndDeckLists> heroesAndDecks) {
			foreach (HeroAndDeckLists heroAndDeck in heroesAndDecks) {
				bool playerHasHero = PlayerInventoryUtility.HasHero(heroAndDeck.HeroId,
					PlayerInventoryHolder.GetLocalPlayerInventory().Heroes);
				BuiltDeckSelectorElementsForHero builtElementsForHero = DeckSelectorElements.HeroToElements[heroAndDeck.HeroId];

				List<DeckRecipeDefinition> recipesForHero = DeckRecipeProvider.GetDeckRecipesForHero(heroAndDeck.HeroId);
				foreach (DeckRecipeDefinition recipeDefinition in recipesForHero) {
					FancyDeckWidgetItem addedItem = AddWidgetForRecipe(recipeDefinition, builtElementsForHero.RecipeGroup);
					// Recipes are keyed by their definition name; a repeated name keeps only the
					// last widget for tap lookup.
					DeckSelectorElements.AddedDeckRecipeIdToItem[recipeDefinition.name] = addedItem;
				}

				if (playerHasHero) {
					// Order within the custom group is recently played valid decks, then unplayed
					// valid decks, then invalid ones, then the create-new widget.
					AddWidgetsForDeckList(builtElementsForHero.CustomDeckGroup, heroAndDeck.Decks.ValidRecentlyPlayed);
					AddWidgetsForDeckList(builtElementsForHero.CustomDeckGroup, heroAndDeck.Decks.ValidUnplayed);
					AddWidgetsForDeckList(builtElementsForHero.CustomDeckGroup, heroAndDeck.Decks.Invalid);

					if (View.GetContext().EnableCreateNewDeck) {
						AddCreateNewDeckWidget(builtElementsForHero.CustomDeckGroup, heroAndDeck.HeroId);
					}
				}

				// Headers are unhidden and their data pushed to the widget on every fill,
				// including refills.
				builtElementsForHero.HeaderItem.SetHidden(false);
				builtElementsForHero.HeaderItem.ApplyAdapter();
			}
		}

		/// <summary>
		/// Only non-recipe decks get widgets here and only they enter AddedDeckIdToItem, so delete
		/// mode and FlippyTappy deck lookups apply to custom decks alone.
		/// </summary>
		private void AddWidgetsForDeckList(FancyPanelItemHandle groupHandle, List<string> deckIds) {
			for (int i = 0; i < deckIds.Count; i++) {
				string deckId = deckIds[i];

				if (PlayerDeckProvider.IsRecipeDeck(deckId)) {
					// Handled via the recipe list
					continue;
				}

				FancyDeckWidgetItem addDeckWidget = AddWidgetForDeck(deckId, groupHandle);
				addDeckWidget.Data.IsDeleteButtonVisible = DeleteModeActive;
				DeckSelectorElements.AddedDeckIdToItem[deckId] = addDeckWidget;
			}
		}

		private FancyDeckSelectorAddedItem<FancyDeckSelectorHeaderItem> AddHeaderForHero(string heroId) {
			// Locked and desaturated both follow hero ownership, so an unowned hero's header is
			// greyed as well as locked.
			FancyDeckSelectorHeaderData headerData = CreateHeaderDataForHero(HeroDataService.GetHero(heroId));
			bool heroLocked = !PlayerInventoryUtility.HasHero(heroId, PlayerInventoryHolder.GetLocalPlayerInventory().Heroes);
			headerData.IsLocked = heroLocked;
			headerData.IsDesaturated = heroLocked;

			// Take care of event stuff if applicable
			EventConfiguration eventConfig = ScheduledEventsUtility.GetEventConfigurationForCurrentUtcTime();
			// Event fields are filled only while an event is active and not yet completed by the
			// user; otherwise they keep the defaults of a fresh header data object.
			if (eventConfig != null && !ScheduledEventsUtility.HasUserCompletedEvent(eventConfig.EventId)) {
				List<CardColor> matchingColors = ScheduledEventsUtility.GetMatchingBonusColorsForHeroInEvent(heroId, eventConfig);
				headerData.NumEventMatches = matchingColors.Count;
				headerData.MultiplierIsAvailable = ScheduledEventBoostProvider.HasBoostAvailable();
				// The multiplier is derived from how many of the hero's colors match the event's
				// bonus colors.
				headerData.EventMultiplier = ScheduledEventsUtility.GetEventPointMultiplier(matchingColors.Count);
			}

			return DeckSelector.AddHeader(headerData);
		}

		private FancyDeckSelectorHeaderData CreateHeaderDataForHero(HeroConfig heroConfig) {
			// Indexing colors[0] and colors[1] needs the hero to have at least two colors.
			List<CardColor> colors = CardColorUtils.GetColors(heroConfig.Colors);

			return new FancyDeckSelectorHeaderData {
				HeroName = LocalizationMapper.TranslateString(HeroTextConstants.GetNameLocKey(heroConfig.Guid)),
				FirstClassSprite = View.SelectorAssets.HeaderColorIcons.GetForCardColor(colors[0]),
				SecondClassSprite = View.SelectorAssets.HeaderColorIcons.GetForCardColor(colors[1]),
				HeroSprite = View.SelectorAssets.Headers.Find(delegate (BravoNor.UI.FancyDeckSelector.HeroHeader arg) {
					return arg.HeroId == heroConfig.Guid;
				}).HeroIcon
			};
		}

		private FancyDeckWidgetItem AddWidgetForRecipe(DeckRecipeDefinition recipeDefinition, FancyPanelItemHandle owningGroup) {
			FancyDeckWidgetData widgetData = FancyDeckWidgetDataFactory.CreateDataForRecipeDeck(recipeDefinition, View.DeckWidgetAssets);
			// A recipe widget is marked selected only when the selected deck is a recipe deck
			// whose associated recipe name equals this definition's name.
			if (View.GetContext().ShowSelectionIndicator) {
				string deckId = GetCurrentlySelectedDeckId();
				bool isRecipeDeck = PlayerDeckProvider.IsRecipeDeck(deckId);
				if (isRecipeDeck) {
					string recipeAssociatedWithDeck = RecipeDeckAssociator.GetRecipeAssociatedWithDeck(deckId);
					widgetData.IsSelected = recipeAssociatedWithDeck == recipeDefinition.name;
				}
			}

			FancyDeckSelectorAddedItem<FancyDeckWidgetItem> addedDeckItem = DeckSelector.AddDeckWidgetItem(widgetData, owningGroup);
			// Tap goes through the overridable router, long press and the bottom button view the
			// recipe, and the top button selects it; recipe widgets get no delete handler.
			addedDeckItem.Item.OnWidgetTappedSignal.AddListener(() => HandleRecipeTapped(recipeDefinition));
			addedDeckItem.Item.OnWidgetLongPressSignal.AddListener(() => HandleRecipeViewTapped(recipeDefinition));
			addedDeckItem.Item.OnBottomButtonTappedSignal.AddListener(() => HandleRecipeViewTapped(recipeDefinition));
			addedDeckItem.Item.OnTopButtonTappedSignal.AddListener(() => HandleRecipeSelectTapped(recipeDefinition));

			return addedDeckItem.Item;
		}

		private FancyDeckWidgetItem AddWidgetForDeck(string deckId, FancyPanelItemHandle groupHandle) {
			PlayerDeck playerDeck = PlayerDeckProvider.FindDeckById(deckId);
			FancyDeckWidgetData widgetData = FancyDeckWidgetDataFactory.CreateDataForCustomDeck(playerDeck, View.DeckWidgetAssets);
			// Plain string equality with the subclass's selected deck id, gated by the context
			// flag.
			widgetData.IsSelected = View.GetContext().ShowSelectionIndicator && GetCurrentlySelectedDeckId() == deckId;

			FancyDeckSelectorAddedItem<FancyDeckWidgetItem> addedDeckItem = DeckSelector.AddDeckWidgetItem(widgetData, groupHandle);
			// deckId is a parameter, so each widget's lambdas keep their own deck id.
			addedDeckItem.Item.OnWidgetTappedSignal.AddListener(() => HandleDeckTapped(deckId));
			addedDeckItem.Item.OnWidgetLongPressSignal.AddListener(() => HandleDeckEditTapped(deckId));
			addedDeckItem.Item.OnBottomButtonTappedSignal.AddListener(() => HandleDeckEditTapped(deckId));
			addedDeckItem.Item.OnTopButtonTappedSignal.AddListener(() => HandleDeckSelectTapped(deckId));
			addedDeckItem.Item.OnDeleteButtonTappedSignal.AddListener(() => HandleDeleteDeckTapped(deckId));

			return addedDeckItem.Item;
		}

		/// <summary>
		/// The create-new widget is added to the hero's custom group but not to AddedDeckIdToItem,
		/// so delete mode never touches it.
		/// </summary>
		private void AddCreateNewDeckWidget(FancyPanelItemHandle groupHandle, string heroId) {
			FancyDeckWidgetData widgetData = FancyDeckWidgetDataFactory.CreateDataForCreateNewDeckButton(View.DeckWidgetAssets);

			FancyDeckSelectorAddedItem<FancyDeckWidgetItem> addedDeckItem = DeckSelector.AddDeckWidgetItem(widgetData, groupHandle);
			addedDeckItem.Item.OnWidgetTappedSignal.AddListener(() => HandleCreateNewDeckTapped(heroId));
		}

		/// <summary>
		/// Opening one panel first hides all others, so at most one button panel is open; tapping
		/// an open panel closes it.
		/// </summary>
		protected void ToggleButtonPanel(FancyDeckWidgetItem deckItem) {
			if (!deckItem.Data.IsButtonPanelVisible) {
				DeckSelector.HideAllButtonPanels();
				deckItem.Data.IsButtonPanelVisible = true;
			} else {
				deckItem.Data.IsButtonPanelVisible = false;
			}
			deckItem.ApplyAdapter();
		}

		/// <summary>
		/// Flips the mode, pushes it to the view and to every custom deck widget, then rechecks the
		/// delete button; the check must follow SetDeleteMode because it reads the view's mode.
		/// </summary>
		private void ToggleDeleteMode() {
			DeleteModeActive = !DeleteModeActive;
			View.SetDeleteMode(DeleteModeActive);

			foreach (FancyDeckWidgetItem widgetItem in DeckSelectorElements.AddedDeckIdToItem.Values) {
				widgetItem.Data.IsDeleteButtonVisible = DeleteModeActive;
				widgetItem.ApplyAdapter();
			}

			SetDeleteButtonInteractable();
		}

		private void HandleQuickJumpIconTapped(string heroId) {
			BuiltDeckSelectorElementsForHero heroElements = DeckSelectorElements.HeroToElements.
				ContainsKey(heroId) ? DeckSelectorElements.HeroToElements[heroId] : null;

			if (heroElements != null) {
				DeckSelector.ScrollRect.SlowFocusOnChild(heroElements.HeaderItemHandle, View.VerticalOffsetForQuickJump);
			}
		}

		private void HandleUserTappedOutsidePanel() {
			DeckSelector.HideAllButtonPanels();
		}

		private void HandleUserStartedScrolling() {
			DeckSelector.HideAllButtonPanels();
		}

		private void HandleDeleteTapped() {
			ToggleDeleteMode();
		}

		/// <summary>
		/// Rebuilds widgets but not headers or groups: clear, regenerate the layout for the same
		/// faction, then refill jump bar, groups, counter and delete button. Header lock state is
		/// only refreshed through AddHeaderForHero, which runs at layout build.
		/// </summary>
		protected void HandlePlayerInventoryModified() {
			ClearDeckSelector();
			List<HeroAndDeckLists> deckList = DeckSelectorDeckOrderGenerator.GenerateDeckSelectorLayout(View.GetContext().StartingFaction);

			FillHeroJumpBar(deckList);
			FillDeckSelector(deckList);
			FillDeckCounter();
			SetDeleteButtonInteractable();
		}

		/// <summary>
		/// The location argument is ignored; any new-card change triggers a full refill.
		/// </summary>
		private void HandleNewCardDataChanged(string location) {
			HandlePlayerInventoryModified();
		}

		/// <summary>
		/// Only the boost availability flag is refreshed on each header; match counts and
		/// multipliers stay as built.
		/// </summary>
		private void HandleScheduledEventBoostsUpdated() {
			foreach (KeyValuePair<string, BuiltDeckSelectorElementsForHero> heroElements in DeckSelectorElements.HeroToElements) {
				FancyDeckSelectorHeaderItem headerItem = heroElements.Value.HeaderItem;
				headerItem.Data.MultiplierIsAvailable = ScheduledEventBoostProvider.HasBoostAvailable();
				headerItem.ApplyAdapter();
			}
		}

		private void HandleCloseTapped() {
			CloseScreen();
		}

		/// <summary>
		/// Creates an empty deck associated with the recipe and returns its id for subclasses to
		/// select or edit.
		/// </summary>
		protected string BuildRecipeDeck(DeckRecipeDefinition recipeDefinition) {
			PlayerDeck newDeck = RecipeDeckBuilder.CreateEmptyDeckAndAssociate(recipeDefinition);
			return newDeck.Id;
		}

		/// <summary>
		/// FlippyTappy takes priority and opens the widget's button panel, then SingleTapShowsInfo
		/// opens edit; otherwise the tap selects the deck.
		/// </summary>
		protected virtual void HandleDeckTapped(string deckId) {
			if (View.GetContext().FlippyTappy) {
				FancyDeckWidgetItem addedItem = DeckSelectorElements.AddedDeckIdToItem[deckId];
				ToggleButtonPanel(addedItem);
			} else if (View.GetContext().SingleTapShowsInfo) {
				HandleDeckEditTapped(deckId);
			} else {
				HandleDeckSelectTapped(deckId);
			}
		}

		/// <summary>
		/// Example without FlippyTappy or SingleTapShowsInfo: an unlocked recipe gives
		/// recipeIsOwned false and is selected, while a locked recipe gives true and is viewed;
		/// with SingleTapShowsInfo every recipe is viewed.
		/// </summary>
		protected virtual void HandleRecipeTapped(DeckRecipeDefinition recipeDefinition) {
			if (View.GetContext().FlippyTappy) {
				FancyDeckWidgetItem addedItem = DeckSelectorElements.AddedDeckRecipeIdToItem[recipeDefinition.name];
				ToggleButtonPanel(addedItem);
			} else {
				PlayerInventory inventory = PlayerInventoryHolder.GetLocalPlayerInventory();
				bool recipeIsOwned = View.GetContext().SingleTapShowsInfo || !DeckRecipeOwnershipCalculator.IsRecipeUnlocked(inventory.Cards,
					inventory.Heroes, recipeDefinition);

				if (recipeIsOwned) {
					HandleRecipeViewTapped(recipeDefinition);
				} else {
					HandleRecipeSelectTapped(recipeDefinition);
				}
			}
		}


	}

	/// <summary>
	/// Lookup tables for the built layout: heroes by hero id, custom deck widgets by deck id and
	/// recipe widgets by recipe definition name.
	/// </summary>
	public class BuiltDeckSelectorElements {
		public readonly Dictionary<string, BuiltDeckSelectorElementsForHero> HeroToElements = new Dictionary<string, BuiltDeckSelectorElementsForHero>();
		public readonly Dictionary<string, FancyDeckWidgetItem> AddedDeckIdToItem = new Dictionary<string, FancyDeckWidgetItem>();
		public readonly Dictionary<string, FancyDeckWidgetItem> AddedDeckRecipeIdToItem = new Dictionary<string, FancyDeckWidgetItem>();
	}

	/// <summary>
	/// Per-hero handles: the header and its handle for quick-jump scrolling, plus the recipe and
	/// custom deck groups that ClearDeckSelector empties.
	/// </summary>
	public class BuiltDeckSelectorElementsForHero {
		public FancyPanelItemHandle HeaderItemHandle;
		public FancyDeckSelectorHeaderItem HeaderItem;
		public FancyPanelItemHandle RecipeGroup;
		public FancyPanelItemHandle CustomDeckGroup;

		public List<FancyDeckWidgetItem> AddedRecipes = new List<FancyDeckWidgetItem>();
		public List<FancyDeckWidgetItem> AddedCustomDecks = new List<FancyDeckWidgetItem>();
	}
}
