/*
 * Keeps a map from card id to count for each of Superpower, Deck, Owned and Unowned. Clear
 * replaces all four maps, and BuildFromDeckDataProvider clears before letting the provider fill
 * them. AddCard accepts any signed amount, so the same type also holds diffs, and counts may be
 * zero or negative because entries are never removed. Any other location throws
 * KeyNotFoundException from the outer dictionary.
 */
using System.Collections.Generic;
using BravoNor.Core.Utilities;

namespace BravoNor.DeckEditor
{
    public class CardScreenCardCountHolder
    {
        private readonly Dictionary<CardLocation, Dictionary<int, int>> CardIdsAndCounts = new Dictionary<CardLocation, Dictionary<int, int>>();

        public CardScreenCardCountHolder()
        {
            Clear();
        }

        public void Clear()
        {
            CardIdsAndCounts[CardLocation.Superpower] = new Dictionary<int, int>();
            CardIdsAndCounts[CardLocation.Deck] = new Dictionary<int, int>();
            CardIdsAndCounts[CardLocation.Owned] = new Dictionary<int, int>();
            CardIdsAndCounts[CardLocation.Unowned] = new Dictionary<int, int>();
        }

        public void BuildFromDeckDataProvider(CardScreenDataProvider dataProvider)
        {
            Clear();
            dataProvider.AddCardsToHolder(this);
        }

        /// <summary>
        /// Each deck id is repeated by its count; for example, {7: 2} adds 7 twice, and zero or
        /// negative counts add nothing.
        /// </summary>
        public DeckData ToDeckData()
        {
            DeckData deckData = new DeckData();
            foreach (KeyValuePair<int, int> entry in CardIdsAndCounts[CardLocation.Deck])
            {
                int cardId = entry.Key;
                int count = entry.Value;
                for (int i = 0; i < count; i++)
                {
                    deckData.MainDeckCardIds.Add(cardId);
                }
            }
            return deckData;
        }

        /// <summary>
        /// Count may be negative; diffs are applied through this call.
        /// </summary>
        public void AddCard(int cardId, CardLocation location, int count = 1)
        {
            Dictionary<int, int> counts = CardIdsAndCounts[location];
            if (counts.ContainsKey(cardId))
            {
                counts[cardId] += count;
            }
            else
            {
                counts[cardId] = count;
            }
        }

        /// <summary>
        /// An absent id is ignored; a present one is decremented with no floor at zero.
        /// </summary>
        public void RemoveCard(int cardId, CardLocation location)
        {
            Dictionary<int, int> counts = CardIdsAndCounts[location];
            if (counts.ContainsKey(cardId))
            {
                counts[cardId]--;
            }
        }

        public int GetCardCount(int cardId, CardLocation location)
        {
            Dictionary<int, int> counts = CardIdsAndCounts[location];
            return counts.ContainsKey(cardId) ? counts[cardId] : 0;
        }

        /// <summary>
        /// Sums every entry, so negative counts lower the total.
        /// </summary>
        public int GetCardCount(CardLocation location)
        {
            Dictionary<int, int> counts = CardIdsAndCounts[location];
            int total = 0;
            foreach (int count in counts.Values)
            {
                total += count;
            }
            return total;
        }

        /// <summary>
        /// Counts only ids with a positive count; ids at zero or below are skipped.
        /// </summary>
        public int GetCardTypeCount(CardLocation location)
        {
            Dictionary<int, int> counts = CardIdsAndCounts[location];
            int types = 0;
            foreach (int count in counts.Values)
            {
                if (count > 0)
                {
                    types++;
                }
            }
            return types;
        }

        /// <summary>
        /// Includes ids at zero or below in every location.
        /// </summary>
        public HashSet<int> GetAllCardTypes()
        {
            HashSet<int> cardTypes = new HashSet<int>();
            foreach (Dictionary<int, int> counts in CardIdsAndCounts.Values)
            {
                cardTypes.UnionWith(counts.Keys);
            }
            return cardTypes;
        }

        public HashSet<int> GetCardTypes(CardLocation location)
        {
            HashSet<int> cardTypes = new HashSet<int>();
            cardTypes.UnionWith(CardIdsAndCounts[location].Keys);
            return cardTypes;
        }

        /// <summary>
        /// Returns the live dictionary, so changes made by the caller change this holder.
        /// </summary>
        public Dictionary<int, int> GetCardCounts(CardLocation location)
        {
            return CardIdsAndCounts[location];
        }
    }
}
