/*
 * Purchase flow states, from Inactive through catalog lookup, SKU validation, platform purchase
 * and fulfillment to sending metrics.
 */
namespace BravoNor.Purchasing
{
    public enum PurchaseState
    {
        Inactive,
        GetCatalogInfo,
        ValidatingSku,
        DeterminePurchaseType,
        PlatformPurchase,
        GetCatalogInfoForFulfillment,
        PreFulfillment,
        Fulfillment,
        DetermineMetricsType,
        SendPurchaseWithGemsMetrics,
        SendGemPurchaseWithCashMetrics
    }
}
