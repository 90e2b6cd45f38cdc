/*
 * Result of a purchase request, grouped by stage: SKU validation, platform purchase and
 * fulfillment failures, and Success. It also has None as the default value and Unknown.
 */
namespace BravoNor.Purchasing
{
    public enum PurchaseRequestResult
    {
        None,
        Unknown,
        SkuValidationInvalid,
        SkuValidationError,
        PlatformPurchaseDelayedApproval,
        PlatformPurchaseError,
        PlatformPurchaseUserCancel,
        PlatformPurchaseErrorNotMessagedByGame,
        PlatformPurchaseErrorNotCharged,
        FulfillRvsFailure,
        FulfillInsufficientCurrency,
        FulfillAlreadyGranted,
        FulfillError,
        Success
    }
}
