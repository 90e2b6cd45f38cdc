/*
 * Adapts the bridge purchasing (MTX) object to HeroesNimbleMtxWrapper. Catalog calls pass straight
 * through. Each call that takes callbacks builds anonymous delegates that wrap each bridge
 * transaction in a new HeroesNimbleMtxTransactionWrapper before handing it to the caller's
 * callback. Each bridge error result is likewise wrapped in a HeroesNimbleErrorWrapper, so callers
 * see only the Heroes interfaces and never raw bridge transactions or errors.
 */
using System;
using UnityEngine;

namespace BravoNor.Application
{
    public class HeroesNimbleMtx : HeroesNimbleMtxWrapper
    {
        private readonly NimbleBridge_MTX NimbleBridgeMtx;

        public HeroesNimbleMtx(NimbleBridge_MTX wrappedNimbleMtx)
        {
            NimbleBridgeMtx = wrappedNimbleMtx;
        }
        
        public void RefreshAvailableCatalogItems()
        {
            NimbleBridgeMtx.RefreshAvailableCatalogItems();
        }
        
        public NimbleBridge_MTXCatalogItem[] GetAvailableCatalogItems()
        {
            return NimbleBridgeMtx.GetAvailableCatalogItems();
        }

        public HeroesNimbleError PurchaseItem(string sku,
            HeroesMtxTransactionCallback receiptCallback,
            HeroesMtxTransactionCallback purchaseCallback)
        {
            // The returned error is always wrapped, even when the bridge reports no error, so
            // callers check IsNull on it rather than comparing to null. The first delegate feeds
            // receiptCallback and the second feeds purchaseCallback, in the bridge's parameter
            // order.
            return new HeroesNimbleErrorWrapper(NimbleBridgeMtx.PurchaseItem(sku, delegate(NimbleBridge_MTXTransaction transaction)
            {
                receiptCallback(new HeroesNimbleMtxTransactionWrapper(transaction));
            }, delegate(NimbleBridge_MTXTransaction transaction)
            {
                purchaseCallback(new HeroesNimbleMtxTransactionWrapper(transaction));
            }));
        }
        
        public void FinalizeTransaction(string transactionId,
            HeroesMtxTransactionCallback callback)
        {
            // No error result is handed back to the caller here; the outcome reaches it only
            // through the callback.
            NimbleBridgeMtx.FinalizeTransaction(transactionId, delegate(NimbleBridge_MTXTransaction transaction)
            {
                callback(new HeroesNimbleMtxTransactionWrapper(transaction));
            });
        }

        /// <summary>
        /// Converts the recovered bridge transactions into wrappers one-to-one, keeping their
        /// order; an empty bridge array yields an empty array.
        /// </summary>
        public HeroesNimbleMtxTransaction[] GetRecoveredTransactions()
        {
            NimbleBridge_MTXTransaction[] nimbleMtxTransactions = NimbleBridgeMtx.GetRecoveredTransactions();
            HeroesNimbleMtxTransaction[] mtxTransactionWrappers =
                new HeroesNimbleMtxTransaction[nimbleMtxTransactions.Length];
            for (int i = 0; i < nimbleMtxTransactions.Length; i++)
            {
                var nimbleMtxTransaction = nimbleMtxTransactions[i];
                mtxTransactionWrappers[i] = new HeroesNimbleMtxTransactionWrapper(nimbleMtxTransaction);
            }

            return mtxTransactionWrappers;
        }

        public HeroesNimbleError ItemGranted(string transactionId,
            NimbleBridge_MTXCatalogItem.Type itemType,
            HeroesMtxTransactionCallback callback)
        {
            // The catalog item type is passed through unchanged, and callback receives the wrapped
            // transaction the bridge reports for this grant.
            return new HeroesNimbleErrorWrapper(NimbleBridgeMtx.ItemGranted(transactionId, itemType,
                delegate(NimbleBridge_MTXTransaction transaction)
                {
                    callback(new HeroesNimbleMtxTransactionWrapper(transaction));
                }));
        }

        public HeroesNimbleError ResumeTransaction(string transactionId,
            HeroesMtxTransactionCallback receiptCallback,
            HeroesMtxTransactionCallback purchaseCallback,
            HeroesMtxTransactionCallback itemGrantedCallback,
            HeroesMtxTransactionCallback finalizeCallback)
        {
            // The four delegates map in order to the receipt, purchase, item-granted and finalize
            // callbacks, and each wraps the bridge transaction before calling through.
            return new HeroesNimbleErrorWrapper(NimbleBridgeMtx.ResumeTransaction(transactionId,
                delegate(NimbleBridge_MTXTransaction transaction)
                {
                    receiptCallback(new HeroesNimbleMtxTransactionWrapper(transaction));
                }, delegate(NimbleBridge_MTXTransaction transaction)
                {
                    purchaseCallback(new HeroesNimbleMtxTransactionWrapper(transaction));
                }, delegate(NimbleBridge_MTXTransaction transaction)
                {
                    itemGrantedCallback(new HeroesNimbleMtxTransactionWrapper(transaction));
                }, delegate(NimbleBridge_MTXTransaction transaction)
                {
                    finalizeCallback(new HeroesNimbleMtxTransactionWrapper(transaction));
                }));
        }
    }
}
