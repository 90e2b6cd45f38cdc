/*
 * Deck store contract: creates custom decks or gets or creates a recipe deck, looks decks up by
 * id, hero or faction, and counts custom decks against a limit. It also builds deck names, deletes
 * decks, and offers MarkDeckAsModified and PersistChanges for saving.
 */
using System.Collections.Generic;
using BravoNor.Engine;
using BravoNor.Engine.Data;

namespace BravoNor.Decks
{
    public interface PlayerDeckProvider
    {
        PlayerDeck CreateNewCustomDeck(string heroId);
        /// <summary>
        /// Recipe decks are requested by hero id here but identified by faction in GetRecipeDeckId.
        /// </summary>
        PlayerDeck CreateOrGetRecipeDeck(string heroId);
        PlayerDeck FindDeckById(string deckId);
        int GetCustomDeckCount(FactionType faction);
        int GetCustomDeckLimit();
        bool IsRecipeDeck(string deckId);
        string GetRecipeDeckId(FactionType faction);
        List<string> GetDeckIdsForFaction(FactionType faction);
        bool HasDecksForFaction(FactionType faction);
        List<string> GetDeckIdsForHero(string heroId);
        string GetDefaultDeckName(string heroId, int deckIndex);
        /// <summary>
        /// Takes a format string and the index to start from when building the next name.
        /// </summary>
        string GetNextAvailableDeckName(string deckNameFormatString, int startingIndex);
        void DeleteDeck(string deckId);
        void MarkDeckAsModified(string modifiedDeckId);
        void ClearAllDecks();
        void PersistChanges();
    }
}
