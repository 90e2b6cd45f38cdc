/*
 * Declares one lookup that returns deck data for a player id and deck id.
 */
namespace BravoNor.Core.Utilities
{
    public interface PlayerDataService
    {
        DeckData GetDeckData(string playerId, string deckId);
    }
}
