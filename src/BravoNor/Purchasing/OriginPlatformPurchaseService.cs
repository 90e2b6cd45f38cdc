/*
 * Passes each purchase request straight to the injected IOriginClient with SKU and callback
 * unchanged, so both result and receipt come from that client.
 */
using System;
using BravoNor.Origin;

namespace BravoNor.Purchasing
{
    public class OriginPlatformPurchaseService : PlatformPurchaseService
    {
        [Inject]
        public IOriginClient OriginClient { get; set; }

        public void RequestPurchase(string platformSku, Action<PlatformPurchaseServiceResults, PurchaseReceipt> onCompletion)
        {
           OriginClient.RequestPurchase(platformSku, onCompletion);
        }
    }
}
