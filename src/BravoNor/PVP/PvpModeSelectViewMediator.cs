/*
 * Connects the mode-select view to the stored PvP choices, deck selection and matchmaking. Each
 * choice follows the same path: the view's signal reaches a handler, SelectionPersister stores the
 * value in memory and saves it to local data, and the view is then updated from the value read
 * back. The deck widget is refreshed after a faction change, a deck-refresh signal or a new-card
 * data change. Pressing play shows the deck recipe warning screen before matchmaking.
 */
using BravoNor.DeckEditor;
using BravoNor.DeckEditor.Selector;
using BravoNor.DeckRecipes;
using BravoNor.Decks;
using BravoNor.Engine;
using BravoNor.Inventory;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace BravoNor.PVP
{
	public class PvpModeSelectViewMediator : Mediator
	{
		[Inject]
		public PvpModeSelectView View { private get; set; }

		[Inject]
		public PvpSelectionPersister SelectionPersister { private get; set; }

		[Inject]
		public ShowMatchMakingSignal PlaySignal { private get; set; }

		[Inject]
		public SelectedDeckPersister DeckPersister { private get; set; }

		[Inject]
		public PvpModePlayButtonStateProvider PlayButtonStateProvider { private get; set; }

		[Inject]
		public RefreshDeckSelectionSignal RefreshDeckSelectionSignal { private get; set; }

		[Inject]
		public SelectedDeckProvider SelectedDeckProvider { private get; set; }

		[Inject]
		public ShowDeckSelectorForActiveDeckSignal ShowDeckSelectorForActiveDeckSignal { private get; set; }

		[Inject]
		public NewCardDataChangedInLocationSignal NewCardDataChangedInLocationSignal { private get; set; }

		[Inject]
		public ShowDeckRecipeWarningScreenSignal ShowDeckRecipeWarningScreenSignal { private get; set; }

		/// <summary>
		/// Every view and global signal gets a listener here, and the deck widget's tap event is
		/// wired as well.
		/// </summary>
		public override void OnRegister()
		{
			View.ModeSelectedSignal.AddListener(HandleModeSelected);
			View.FactionSelectedSignal.AddListener(HandleFactionSelected);
			View.PlayPressedSignal.AddListener(HandlePlayPressed);
			RefreshDeckSelectionSignal.AddListener(HandleDeckSelectionChanged);
			NewCardDataChangedInLocationSignal.AddListener(HandleNewCardDataChanged);
			View.FactionSelectView.DeckSelectionPanel.OnDeckWidgetTapped.AddListener(HandleDeckWidgetTapped);
		}

		public override void OnRemove()
		{
			View.ModeSelectedSignal.RemoveListener(HandleModeSelected);
			View.FactionSelectedSignal.RemoveListener(HandleFactionSelected);
			View.PlayPressedSignal.RemoveListener(HandlePlayPressed);
			RefreshDeckSelectionSignal.RemoveListener(HandleDeckSelectionChanged);
			NewCardDataChangedInLocationSignal.RemoveListener(HandleNewCardDataChanged);
		}

		/// <summary>
		/// The view is updated from the parsed value read back from SelectionPersister, not from
		/// the raw string. An unknown name makes Enum.Parse throw before anything is saved.
		/// </summary>
		private void HandleModeSelected(string modeString)
		{
			SelectionPersister.PersistMode(modeString);
			SelectionPersister.SaveSelections();
			View.SetMode(SelectionPersister.GetMode());
			View.TransitionToNextState();
		}

		/// <summary>
		/// The faction has to be stored before SelectDefaultDeck reads it back. The play-button
		/// state is computed after the default deck changes. UpdateDeckWidget runs last and reads
		/// the same stored faction.
		/// </summary>
		private void HandleFactionSelected(string factionString)
		{
			SelectionPersister.PersistFaction(factionString);
			SelectionPersister.SaveSelections();
			DeckPersister.SelectDefaultDeck(SelectionPersister.GetFaction());
			View.SetIsPlayEnabled(PlayButtonStateProvider.IsPlayButtonEnabled());
			View.SetFaction(SelectionPersister.GetFaction());
			View.TransitionToNextState();
			UpdateDeckWidget();
		}

		/// <summary>
		/// Saving again writes the current mode and faction to local data before the warning
		/// screen. The matchmaking signal is not dispatched here; its Dispatch is handed over as
		/// the config's OnComplete callback.
		/// </summary>
		private void HandlePlayPressed()
		{
			SelectionPersister.SaveSelections();
			ShowDeckRecipeWarningScreenSignal.Dispatch(new ShowDeckRecipeWarningScreenConfig()
			{
				OnComplete = PlaySignal.Dispatch
			});
		}

		/// <summary>
		/// Deck changes can change whether play is allowed, so the play-button state is recomputed
		/// after the widget is refreshed.
		/// </summary>
		private void HandleDeckSelectionChanged()
		{
			UpdateDeckWidget();
			View.SetIsPlayEnabled(PlayButtonStateProvider.IsPlayButtonEnabled());
		}

		/// <summary>
		/// The location argument is ignored, so a change at any location refreshes the widget.
		/// </summary>
		private void HandleNewCardDataChanged(string location)
		{
			UpdateDeckWidget();
		}

		/// <summary>
		/// Looks up the most recent deck for the stored faction and shows it. It also tells the
		/// optional boost view, which may be unassigned and is checked for null.
		/// </summary>
		private void UpdateDeckWidget()
		{
			FactionType selectedFaction = SelectionPersister.GetFaction();

			var deckId = GetDefaultDeckForFaction(selectedFaction);
			View.FactionSelectView.DeckSelectionPanel.SetViewForDeck(deckId);

			if (View.FactionSelectView.ScheduledEventsBoostMultiplierView != null)
			{
				View.FactionSelectView.ScheduledEventsBoostMultiplierView.OnDeckSelected.Dispatch(deckId);
			}
		}

		private void HandleDeckWidgetTapped()
		{
			ShowDeckSelectorForActiveDeckSignal.Dispatch();
		}

		/// <summary>
		/// Gives string.Empty when the provider has no deck for the faction, so the panel and boost
		/// view receive an empty id instead of null.
		/// </summary>
		private string GetDefaultDeckForFaction(FactionType faction)
		{
			var playerDeck = SelectedDeckProvider.GetMostRecentDeck(faction);
			return playerDeck != null ? playerDeck.Id : string.Empty;
		}
	}
}
