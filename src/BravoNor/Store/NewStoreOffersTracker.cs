/*
 * Tracks which store offer badge keys the player has seen, using a set kept in local data that is
 * persisted when it grows. GetCountOfNewOffers counts the distinct, non-blank badge keys not yet
 * seen.
 */
using System;
using BravoNor.Engine.Data;
using BravoNor.Inventory;
using BravoNor.LocalDataStore;

namespace BravoNor.Store
{
    public class NewStoreOffersTracker : INewStoreOffersTracker
    {
        [Inject] public LocalDataProvider LocalDataProvider { private get; set; }

        public bool HasSeenOffer(string badgeKey)
        {
            var localData = LocalDataProvider.GetLocalData();
            return localData.SeenStoreOfferBadgeKeys.Contains(badgeKey);
        }

        public void MarkAsHasSeenOffer(string badgeKey)
        {
            var localData = LocalDataProvider.GetLocalData();
            // Persists only when the key is new, so marking the same key again causes no write.
            if (!localData.SeenStoreOfferBadgeKeys.Contains(badgeKey))
            {
                localData.SeenStoreOfferBadgeKeys.Add(badgeKey);
                LocalDataProvider.PersistLocalData();
            }
        }

        public int GetCountOfNewOffers(StoreOffers allOffers)
        {
            var badgeKeysForNewOffers = new System.Collections.Generic.HashSet<string>();

            // Example: keys "a", "a", " ", "b" with "b" already seen give 1. The repeated "a"
            // counts once and the blank key is skipped.
            foreach (var offersForTab in allOffers)
            {
                if (!OfferBadgeKeyIsEmpty(offersForTab) && !HasSeenOffer(offersForTab.BadgeKey) && !badgeKeysForNewOffers.Contains(offersForTab.BadgeKey))
                {
                    badgeKeysForNewOffers.Add(offersForTab.BadgeKey);
                }
            }

            return badgeKeysForNewOffers.Count;
        }

        private bool OfferBadgeKeyIsEmpty(StoreOffer storeOffer)
        {
            // Whitespace-only keys count as empty, the same as null.
            var trimmedKey = storeOffer.BadgeKey == null ? null : storeOffer.BadgeKey.Trim();
            return string.IsNullOrEmpty(trimmedKey);
        }
    }
}
