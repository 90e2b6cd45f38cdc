/*
 * Outcome a cheat purchase flow can be set to, naming the stage that fails (SKU validation,
 * platform or fulfillment) or Success.
 */
namespace BravoNor.Purchasing
{
    public enum CheatPurchaseFlowResult
    {
        SkuValidationInvalidSku,
        SkuValidationError,
        PlatformDeferred,
        PlatformUserCancel,
        PlatformError,
        FulfillRvsFailure,
        FulfillInsufficientCurrency,
        FulfillAlreadyGranted,
        FulfillError,
        Success
    }
}
