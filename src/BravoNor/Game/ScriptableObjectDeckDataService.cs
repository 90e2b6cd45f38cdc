/*
 * Loads a deck by id from the Decks/ resource folder and converts it to DeckData. Nothing is
 * cached, so each call loads the asset again.
 */
using BravoNor.Core.Services;
using BravoNor.Core.Utilities;

namespace BravoNor.Game
{
    public class ScriptableObjectDeckDataService : DeckDataService
    {
        public const string DECK_DATA_PATH = "Decks/";

        [Inject]
        public ResourceInstantiator ResourceInstantiator { private get; set; }

        public DeckData GetDeck(string deckId)
        {
            string deckPath = DECK_DATA_PATH + deckId;
            DeckDataConverter converter = ResourceInstantiator.LoadResource<DeckAsset, DeckDataConverter>(deckPath);

            // A missing asset throws MissingDeckException carrying the id; null is never returned.
            if (converter == null)
            {
                throw new MissingDeckException(deckId);
            }

            return converter.ToDeckData();
        }
    }
}
