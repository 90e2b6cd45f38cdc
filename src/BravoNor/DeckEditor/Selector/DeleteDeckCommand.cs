/*
 * Signal carrying a deck id. Its command deletes that deck from the player deck provider and then
 * persists the provider's changes.
 */
using BravoNor.Decks;
using strange.extensions.signal.impl;

namespace BravoNor.DeckEditor.Selector
{
	public class DeckSelectorDeleteDeckSignal : Signal<string> {}

	public class DeckSelectorDeleteDeckCommand : BravoNor.Application.HeroesCommand
	{
		[Inject]
		public string DeckId { private get; set; }

		[Inject]
		public PlayerDeckProvider PlayerDeckProvider { private get; set; }

		public override void Execute()
		{
			PlayerDeckProvider.DeleteDeck(DeckId);
			PlayerDeckProvider.PersistChanges();
		}
	}
}
