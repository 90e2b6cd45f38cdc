/*
 * DeckProcessor implementation built with a LocalDataProvider; its ProcessDeck leaves the deck
 * data untouched.
 */
using BravoNor.LocalDataStore;

namespace BravoNor
{
    public class PveDeckProcessor : DeckProcessor
    {
        public PveDeckProcessor(LocalDataProvider dataProvider)
        {
            
        }

        public void ProcessDeck(BravoNor.Core.Utilities.DeckData deckData)
        {
        }
    }
}
