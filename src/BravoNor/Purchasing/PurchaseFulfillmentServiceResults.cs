/*
 * Fulfillment outcomes, with Unknown as the default value.
 */
namespace BravoNor.Purchasing
{
    public enum PurchaseFulfillmentServiceResults
    {
        Unknown,
        RvsFail,
        InsufficientFunds,
        PurchasingAlreadyGranted,
        Error,
        Success
    }
}
