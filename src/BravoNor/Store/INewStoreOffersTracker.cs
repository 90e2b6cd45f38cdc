/*
 * Tracks which offers have been seen by badge key and counts how many of the given offers are new.
 */
using BravoNor.Inventory;

namespace BravoNor.Store
{
    public interface INewStoreOffersTracker
    {
        bool HasSeenOffer(string badgeKey);
        void MarkAsHasSeenOffer(string badgeKey);
        int GetCountOfNewOffers( StoreOffers allOffers );
    }
}
