/*
 * Fulfills a cash purchase from its receipt and reports a fulfillment result.
 */
using System;

namespace BravoNor.Purchasing
{
    public interface PurchaseWithCashFulfillmentService
    {
        void RequestPurchaseWithCashFulfillment (PurchaseReceipt receipt, Action<PurchaseFulfillmentServiceResults> onCompletion);
    }
}
