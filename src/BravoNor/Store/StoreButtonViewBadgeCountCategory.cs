/*
 * Lists the badge count categories that the store button aggregator sums.
 */
namespace BravoNor.Store
{
    public enum StoreButtonViewBadgeCountCategory
    {
        UnfulfilledPurchases,
        UnopenedPacks,
        NewOffers,
        AvailableSilverPacks
    }
}
