/*
 * Keeps, for each faction, a most-recent-first list of (hero id, deck id) pairs inside the locally
 * stored data, and turns those pairs back into player decks. SaveRecentDeck moves or inserts a
 * pair at index 0 and then persists the local data. The readers fetch the faction's list and
 * resolve deck ids through PlayerDeckProvider. A faction with no list reads as empty or zero.
 * Stored pairs are not dropped when their deck no longer resolves. So positions used by
 * GetRecentNthDeck and GetRecentDeckCount count every stored pair, while GetFactionPlayerDeckList
 * skips pairs that don't resolve.
 */
using System.Collections.Generic;
using BravoNor;
using BravoNor.Core;
using BravoNor.Core.Services;
using BravoNor.Engine;
using BravoNor.Engine.Data;
using BravoNor.Game;
using BravoNor.Inventory;
using BravoNor.LocalDataStore;

namespace BravoNor.Decks
{
    public class RecentDeckHelper
    {
        [Inject]
        public PlayerDeckProvider PlayerDeckProvider { private get; set; }
        [Inject]
        public LocalDataProvider LocalDataProvider { private get; set; }

        public PlayerDeck GetRecentDeck(FactionType factionType)
        {
            // Index 0 is the pair saved last, because SaveRecentDeck always inserts at the front.
            return GetRecentNthDeck(factionType, 0);
        }

        public PlayerDeck GetRecentNthDeck(FactionType factionType, int n)
        {
            // An unknown faction, or an n outside 0..Count-1, yields string.Empty, which is passed
            // to the lookup unchanged.
            string deckId = GetRecentDeckId(factionType, n);
            return PlayerDeckProvider.FindDeckById(deckId);
        }

        public void SaveRecentDeck(FactionType factionType, string heroId, string deckId)
        {
            // The dictionary from the local data is changed in place, which is why the single
            // PersistLocalData call at the end is enough to store the update.
            Dictionary<FactionType, List<KeyValuePair<string, string>>> recentDeckLists = LocalDataProvider.GetLocalData().RecentDeckLists;

            if (!recentDeckLists.ContainsKey(factionType))
            {
                recentDeckLists.Add(factionType, new List<KeyValuePair<string, string>>());
            }

            // A pair counts as the same entry only when both hero id and deck id match, so one
            // deck id saved with two heroes stays as two entries.
            List<KeyValuePair<string, string>> factionDecks = recentDeckLists[factionType];
            KeyValuePair<string, string> deckConfig = new KeyValuePair<string, string>(heroId, deckId);

            int foundIndex;
            // Removing the old copy before inserting keeps each pair once; e.g. [(h1,d2),(h1,d1)]
            // saved with (h1,d1) becomes [(h1,d1),(h1,d2)].
            if (ContainsDeck(factionDecks, deckConfig, out foundIndex))
            {
                factionDecks.RemoveAt(foundIndex);
            }

            factionDecks.Insert(0, deckConfig);

            LocalDataProvider.PersistLocalData();
        }

        /// <summary>
        /// Linear search that stops at the first equal pair; index stays 0 when nothing matches, so
        /// it is meaningful only when the method returns true.
        /// </summary>
        private bool ContainsDeck(List<KeyValuePair<string, string>> factionDecks, KeyValuePair<string, string> deckConfig, out int index)
        {
            bool containsDeck = false;
            index = 0;

            for (int i = 0; i < factionDecks.Count; i++)
            {
                KeyValuePair<string, string> deck = factionDecks[i];
                if (deck.Key == deckConfig.Key && deck.Value == deckConfig.Value)
                {
                    containsDeck = true;
                    index = i;
                    break;
                }
            }
            return containsDeck;
        }

        /// <summary>
        /// Maps each resolved deck to its position in the filtered list from
        /// GetFactionPlayerDeckList, not in the stored list. For a deck met twice it keeps the
        /// smaller index, the first occurrence; e.g. [A,B,A] gives {A:0,B:1}. The recency order
        /// lives in the values, not in the dictionary's enumeration.
        /// </summary>
        public IDictionary<PlayerDeck, int> GetSortedFactionPlayerDeckMap(FactionType factionType)
        {
            Dictionary<PlayerDeck, int> map = new Dictionary<PlayerDeck, int>();

            List<PlayerDeck> recentFactionDecks = GetFactionPlayerDeckList(factionType);
            for (int i = 0; i < recentFactionDecks.Count; i++)
            {
                PlayerDeck deck = recentFactionDecks[i];
                if (map.ContainsKey(deck))
                {
                    if (map[deck] > i)
                        map[deck] = i;
                }
                else
                {
                    map.Add(deck, i);
                }
            }

            return map;
        }

        private string GetRecentDeckId(FactionType factionType, int n)
        {
            Dictionary<FactionType, List<KeyValuePair<string, string>>> recentDeckLists = LocalDataProvider.GetLocalData().RecentDeckLists;

            if (!recentDeckLists.ContainsKey(factionType))
            {
                return string.Empty;
            }

            List<KeyValuePair<string, string>> recentFactionDecks = recentDeckLists[factionType];

            // Only the deck id (Value) is returned; the hero id stored as Key plays no part in
            // lookups.
            return n >= 0 && n < recentFactionDecks.Count ? recentFactionDecks[n].Value : string.Empty;
        }

        /// <summary>
        /// Keeps stored recency order but skips pairs whose deck id no longer resolves, so the list
        /// can be shorter than GetRecentDeckCount.
        /// </summary>
        public virtual List<PlayerDeck> GetFactionPlayerDeckList(FactionType factionType)
        {
            Dictionary<FactionType, List<KeyValuePair<string, string>>> recentDeckLists = LocalDataProvider.GetLocalData().RecentDeckLists;

            if (!recentDeckLists.ContainsKey(factionType))
            {
                return new List<PlayerDeck>();
            }

            List<PlayerDeck> recentPlayerDecks = new List<PlayerDeck>();
            List<KeyValuePair<string, string>> recentFactionDecks = recentDeckLists[factionType];

            for (int i = 0; i < recentFactionDecks.Count; i++)
            {
                KeyValuePair<string, string> recentDeck = recentFactionDecks[i];
                PlayerDeck playerDeck = PlayerDeckProvider.FindDeckById(recentDeck.Value);
                if (playerDeck == null)
                    continue;

                recentPlayerDecks.Add(playerDeck);
            }

            return recentPlayerDecks;
        }

        public int GetRecentDeckCount(FactionType factionType)
        {
            Dictionary<FactionType, List<KeyValuePair<string, string>>> recentDeckLists = LocalDataProvider.GetLocalData().RecentDeckLists;
            if (!recentDeckLists.ContainsKey(factionType))
            {
                return 0;
            }

            List<KeyValuePair<string, string>> recentFactionDecks = recentDeckLists[factionType];
            // Counts stored pairs, including ones whose deck no longer resolves.
            return recentFactionDecks.Count;
        }


    }

}
