/*
 * Reports the play button as enabled exactly when SelectedDeckProvider judges the deck id stored
 * in PreGamePlayerSelectionModel to be valid.
 */
using BravoNor.Decks;
using BravoNor.Game;

namespace BravoNor.ProgressionScreen
{
    public class ProgressionScreenPlayButtonStateProvider
    {
        [Inject]
        public PreGamePlayerSelectionModel PreGamePlayerSelectionModel { private get; set; }
        
        [Inject]
        public SelectedDeckProvider DeckProvider { private get; set; }

        public bool IsPlayButtonEnabled()
        {
            var playerSelectedDeckId = PreGamePlayerSelectionModel.DeckId;
            var deckValid = DeckProvider.IsValidDeck(playerSelectedDeckId);
            return deckValid;
        }
    }
}
