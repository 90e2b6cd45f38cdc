using strange.extensions.signal.impl;
using BravoNor.Application;
using BravoNor.Decks;
using BravoNor.DeckEditor.Selector;
using BravoNor.Game;
using BravoNor.UI;
using BravoNor.UI.FancyDeckSelector;

namespace BravoNor.DeckEditor
{
	public class ShowDeckSelectorForActiveDeckSignal : Signal{}

	public class ShowDeckSelectorForActiveDeckCommand : HeroesCommand
	{
		[Inject] 
		public ShowDeckSelectorScreenSignal ShowDeckSelectorScreenSignal {private get;set;}

		[Inject]
		public GameConfig GameConfig {private get;set;}
		
		/// <summary>
		/// Opens the deck selector in its full editing mode, starting on the player's selected
		/// faction.
		/// </summary>
		public override void Execute()
		{
			// We can disable some of the features of the deck selection screen based
			// on the context that it's being displayed in.
			FancyDeckSelectorScreenContext screenContext = new FancyDeckSelectorScreenContext();
			
			// A single tap selects a deck here rather than showing its info.
			screenContext.SingleTapShowsInfo = false;

			screenContext.EnableDelete = true;
			screenContext.EnableCreateNewDeck = true;
			screenContext.ShowSelectionIndicator = true;
			// Invalid custom decks stay selectable so they can be opened and edited.
			screenContext.EnableInvalidCustomDeckSelection = true;
			screenContext.StartingFaction = GameConfig.PlayerSelectionData.Faction;

			ShowDeckSelectorScreenSignal.Dispatch (screenContext);
		}
	}
}
