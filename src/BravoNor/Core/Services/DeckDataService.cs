/*
 * Looks up a deck's data by its deck id through one method.
 */
using BravoNor.Core.Utilities;

namespace BravoNor.Core.Services
{
    public interface DeckDataService
    {
        DeckData GetDeck(string deckId);
    }
}
