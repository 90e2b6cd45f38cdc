/*
 * Asks the store platform to buy a SKU and returns a result and a receipt.
 */
using System;

namespace BravoNor.Purchasing
{
    public interface PlatformPurchaseService
    {
        void RequestPurchase(string platformSku, Action<PlatformPurchaseServiceResults, PurchaseReceipt> onCompletion);
    }
}
