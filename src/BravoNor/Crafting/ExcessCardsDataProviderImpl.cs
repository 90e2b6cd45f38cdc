/*
 * Builds a new map from card id to surplus copies on each call, checking the local player's
 * inventory against the deck-limit copy cap and the card data. When there is no local inventory,
 * it returns an empty map.
 */
using System.Collections.Generic;
using BravoNor.Core.Utilities;
using BravoNor.Inventory;

namespace BravoNor.Crafting
{
    /// <summary>
    /// Counts the copies of each owned card beyond what a deck may hold; a card that ignores the
    /// deck limit has none.
    /// </summary>
    public class ExcessCardsDataProviderImpl : ExcessCardsDataProvider
    {
        [Inject]
        public PlayerInventoryHolder PlayerInventoryHolder { private get; set; }

        [Inject]
        public CardDataProvider CardDataProvider { private get; set; }

        private readonly MaxCardCopiesProvider MaxCardCopiesProvider = new DeckLimitMaxCardCopiesProvider();

        public Dictionary<int, int> GetExcessCardCounts()
        {
            var excessCardCounts = new Dictionary<int, int>();
            if (!PlayerInventoryHolder.HasLocalPlayerInventory())
            {
                return excessCardCounts;
            }

            foreach (KeyValuePair<int, int> entry in PlayerInventoryHolder.GetLocalPlayerInventory().Cards)
            {
                // For example, 5 copies owned with a cap of 3 gives 2. Only positive surpluses are
                // kept, so cards at or under the cap are not in the map.
                int excess = entry.Value - MaxCardCopiesProvider.GetMaxCopiesOfCard(entry.Key);
                if (excess > 0 && !CardDataProvider.GetCardData(entry.Key).IgnoreDeckLimit)
                {
                    excessCardCounts.Add(entry.Key, excess);
                }
            }
            return excessCardCounts;
        }
    }
}
