/*
 * Runs the deck-naming screen. On registration it finds the deck picked in the pre-game selection
 * model and puts that deck's name in the input field. On dismiss it writes the edited text back to
 * the deck, marks and persists the deck only when the text differs, and then pops the screen.
 */
using BravoNor.Common;
using BravoNor.Decks;
using BravoNor.Game;
using BravoNor.HeroSelect;
using strange.extensions.mediation.impl;

namespace BravoNor.HeadQuarters
{
	public class DeckNameScreenViewMediator : Mediator
	{
		private BravoNor.Engine.Data.PlayerDeck PlayerDeck;

		[Inject]
		public DeckNameScreenView View
		{
			private get;
			set;
		}

		[Inject]
		public ScreenLoader ScreenLoader
		{
			private get;
			set;
		}

		[Inject]
		public PreGamePlayerSelectionModel PreGamePlayerSelectionModel
		{
			private get;
			set;
		}

		[Inject]
		public PlayerDeckProvider PlayerDeckProvider
		{
			private get;
			set;
		}

		public override void OnRegister()
		{
			base.OnRegister();
			View.OnDismissSignal.AddListener(OnDismiss);
			PlayerDeck = PlayerDeckProvider.FindDeckById(PreGamePlayerSelectionModel.DeckId);
			View.NameInput.text = PlayerDeck.Name;
		}

		private void OnDismiss()
		{
			// The comparison has to happen before the assignment below, because afterwards the two
			// values are always equal.
			bool nameChanged = PlayerDeck.Name != View.NameInput.text;
			PlayerDeck.Name = View.NameInput.text;
			if (nameChanged)
			{
				PlayerDeckProvider.MarkDeckAsModified(PlayerDeck.Id);
				PlayerDeckProvider.PersistChanges();
			}
			ScreenLoader.PopScreen();
		}

		public override void OnRemove()
		{
			View.OnDismissSignal.RemoveListener(OnDismiss);
			base.OnRemove();
		}
	}
}
