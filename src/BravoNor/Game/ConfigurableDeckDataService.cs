/*
 * In-memory deck store keyed by deck id. SetDeck adds an entry or replaces the existing one, and
 * GetDeck throws MissingDeckException when the id is absent or was stored with a null deck.
 */
namespace BravoNor.Game
{
    using Core.Services;
    using Core.Utilities;

    using System.Collections.Generic;

    public class ConfigurableDeckDataService : DeckDataService
    {
        private readonly Dictionary<string, DeckData> Decks = new Dictionary<string, DeckData>();

        public void SetDeck(string deckId, DeckData deck)
        {
            Decks[deckId] = deck;
        }

        public DeckData GetDeck(string deckId)
        {
            DeckData deck;
            // A null id makes the dictionary throw ArgumentNullException before the missing-deck
            // check is reached.
            Decks.TryGetValue(deckId, out deck);
            if (null == deck)
            {
                throw new MissingDeckException(deckId);
            }
            return deck;
        }
    }
}
