/*
 * Opens the deck editor for the player's currently selected faction. It asks the deck provider for
 * that faction's most recent deck and dispatches the signal that edits that deck by id; when the
 * faction has no deck it dispatches the signal for choosing a hero for a new deck in that faction.
 */
using strange.extensions.signal.impl;
using BravoNor.Application;
using BravoNor.Decks;
using BravoNor.Game;
using BravoNor.UI;

namespace BravoNor.DeckEditor
{
	public class ShowDeckEditorForActiveDeckSignal : Signal{}

	public class ShowDeckEditorForActiveDeckCommand : HeroesCommand
	{
		[Inject]
		public ShowDeckEditorForPlayerDeckSignal ShowDeckEditorForPlayerDeckSignal {private get;set;}

		[Inject]
		public ShowSelectHeroForNewDeckScreenSignal ShowSelectHeroForNewDeckScreenSignal {private get;set;}
		
		[Inject]
		public SelectedDeckProvider DeckProvider {private get;set;}

		[Inject]
		public GameConfig GameConfig {private get;set;}
		
		public override void Execute()
		{
			var mostRecentDeck = DeckProvider.GetMostRecentDeck (GameConfig.PlayerSelectionData.Faction);

			if (mostRecentDeck != null) {
				ShowDeckEditorForPlayerDeckSignal.Dispatch (mostRecentDeck.Id);
			} else {
				ShowSelectHeroForNewDeckScreenSignal.Dispatch (GameConfig.PlayerSelectionData.Faction);
			}
		}
	}
}
