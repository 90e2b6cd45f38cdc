/*
 * Starts a purchase or fulfills an unfulfilled receipt, and in both cases hands a PurchaseRequest
 * back to the completion callback.
 */
using System;

namespace BravoNor.Purchasing
{
    public interface PurchaseRequestHandlerService
    {
        void RequestPurchase(PurchaseRequest purchaseRequest, Action<PurchaseRequest> onCompletion);
        void RequestFulfillment(PurchaseReceipt unfulfilledPurchaseReceipt, Action<PurchaseRequest> onCompletion);
    }
}
