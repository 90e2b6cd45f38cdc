namespace BravoNor.Purchasing
{
    /// <summary>
    /// Fulfills purchases paid with cash or with gems.
    /// </summary>
    public interface PurchaseFulfillmentService : PurchaseWithCashFulfillmentService, PurchaseWithGemsFulfillmentService
    {
    }
}
