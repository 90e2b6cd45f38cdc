/*
 * Selecting a deck stores it through the selected-deck persister. It then records it as the recent
 * deck for its hero and that hero's faction.
 */
using BravoNor.Decks;
using BravoNor.Core.Services;
using strange.extensions.signal.impl;

namespace BravoNor.DeckEditor.Selector
{
	public class DeckSelectedSignal : Signal<string> {}

	public class RefreshDeckSelectionSignal : Signal{}

	public class SelectDeckCommand : BravoNor.Application.HeroesCommand
	{
		[Inject]
		public string DeckId { private get; set; }

		[Inject]
		public PlayerDeckProvider PlayerDeckProvider { private get; set; }

		[Inject]
		public HeroDataService HeroDataService { private get; set; }

		[Inject]
		public RecentDeckHelper RecentDeckHelper { private get; set; }

		[Inject]
		public SelectedDeckPersister SelectedDeckPersister { private get; set; }

		public override void Execute()
		{
			SelectedDeckPersister.SelectDeck(DeckId);

			// Runs after SelectDeck, so HasSelectedDeck reflects the selection just made. When the
			// persister reports no selection, nothing is saved as recent.
			SaveAsRecentDeckIfValid();
		}

		private void SaveAsRecentDeckIfValid()
		{
			if (!SelectedDeckPersister.HasSelectedDeck())
			{
				return;
			}
			
			var deck = PlayerDeckProvider.FindDeckById(DeckId);
			var faction = HeroDataService.GetHero(deck.HeroId).Faction;

			RecentDeckHelper.SaveRecentDeck(faction, deck.HeroId, DeckId);
		}
	}
}
