/*
 * A mutable bundle of the values held for one purchase request: catalog SKU, request, receipt,
 * result, completion callback and gem balances recorded before purchase. It has no behavior of its
 * own.
 */
using System;
using ValidationAndParsing;

namespace BravoNor.Purchasing
{
    internal class PurchaseRequestScratchState
    {
        public Sku CatalogSku;
        public PurchaseRequest PurchaseRequest;
        public int PurchasedGemsBalanceBeforePurchase;
        public int GrindGemsBalanceBeforePurchase;
        public PurchaseReceipt PurchaseReceipt;
        public PurchaseRequestResult PurchaseRequestResult;
        public Action<PurchaseRequest> OnCompletionCallback;
        public int TotalGemsBeforePurchase;
    }
}
