/*
 * Cheat settings for a purchase flow. It stores a SKU, a desired outcome and a service delay in
 * seconds, and reports the resulting SKU validation, platform purchase and fulfillment results. It
 * also keeps a list of deferred purchase receipts that can be created for a platform SKU or
 * removed.
 */
using System.Collections.Generic;

namespace BravoNor.Purchasing
{
    public interface CheatPurchaseFlowContext
    {
        void ConfigureSku(string desiredSku);
        void ConfigureFlow(CheatPurchaseFlowResult desiredResult, float desiredServiceDelay);
        string GetSku();
        SkuValidationServiceResults GetSkuValidationServiceResults();
        PlatformPurchaseServiceResults GetPlatformPurchaseServiceResults();
        PurchaseFulfillmentServiceResults GetPurchaseFulfillmentServiceResults();
        float GetServiceDelayInSeconds();
        void CreateDeferredPurchaseReceipt(string platformSku);
        List<PurchaseReceipt> GetDeferredPurchaseReceipts();
        void RemoveDeferredPurchaseReceipt(PurchaseReceipt receipt);
    }
}
