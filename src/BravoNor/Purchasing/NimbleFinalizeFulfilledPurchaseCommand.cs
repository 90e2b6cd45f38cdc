/*
 * Finalizes a purchase receipt with the Nimble MTX wrapper. Execute retains the command and
 * fetches the Nimble catalog; the callback finds the catalog item whose sku matches the receipt,
 * and releases early if the fetch failed or no item matches. A fulfilled purchase is first
 * reported as granted with the item's type and finalized from the grant callback, falling back to
 * finalizing directly when the grant call returns an error. An unfulfilled purchase is finalized
 * straight away. The finalize callback logs and releases the command.
 */
using BravoNor.Application;
using BravoNor.Engine;

namespace BravoNor.Purchasing
{
    public class NimbleFinalizeFulfilledPurchaseCommand : HeroesCommand
    {
        [Inject]
        public PurchaseReceipt PurchaseReceipt { private get; set; }

        [Inject]
        public bool WasPurchaseActuallyFulfilled { private get; set; }

        [Inject]
        public HeroesNimbleMtxWrapper HeroesNimbleMtxWrapper { private get; set; }

        [Inject]
        public NimbleCatalogProvider NimbleCatalogProvider { private get; set; }

        [Inject]
        public ChannelLogger Logger { private get; set; }

        public override void Execute()
        {
            Retain();
            Logger.LogDebug("MTX", $"[NimbleFinalizeFulfilledPurchaseCommand] Execute (Id: {PurchaseReceipt.TransactionId}, Sku: {PurchaseReceipt.PlatformSku})");

            NimbleCatalogProvider.GetNimbleCatalog(GetNimbleCatalogCallback);
        }

        private void GetNimbleCatalogCallback(bool result, NimbleBridge_MTXCatalogItem[] items)
        {
            if (!result)
            {
                Logger.LogWarning("MTX", $"[NimbleFinalizeFulfilledPurchaseCommand] Failed to get NimbleCatalog! Not finalizing purchase of {PurchaseReceipt.PlatformSku}");

                Release();
                return;
            }

            NimbleBridge_MTXCatalogItem catalogItem = null;
            // Get the catalog item associated with this purchase
            foreach (var item in items)
            {
                if (item.GetSku() == PurchaseReceipt.PlatformSku)
                    catalogItem = item;
            }

            if (catalogItem == null)
            {
                // This item isn't in the Nimble catalog, nothing to finalize
                Logger.LogWarning("MTX", $"[NimbleFinalizeFulfilledPurchaseCommand] {PurchaseReceipt.PlatformSku} is not in Nimble, skipping finalize");

                Release();
                return;
            }

            if (WasPurchaseActuallyFulfilled)
            {
                // When no error is returned, finalization is left to ItemGrantedCallback, so each
                // path finalizes the transaction once.
                HeroesNimbleError error = HeroesNimbleMtxWrapper.ItemGranted(PurchaseReceipt.TransactionId, catalogItem.GetItemType(), ItemGrantedCallback);
                if (!error.IsNull())
                {
                    Logger.LogWarning("MTX", $"[NimbleFinalizeFulfilledPurchaseCommand] Got error result from ItemGranted (Code: {error.GetCode()}, Reason: {error.GetReason()})");

                    HeroesNimbleMtxWrapper.FinalizeTransaction(PurchaseReceipt.TransactionId, FinalizeTransactionCallback);
                }
            }
            else
            {
                HeroesNimbleMtxWrapper.FinalizeTransaction(PurchaseReceipt.TransactionId, FinalizeTransactionCallback);
            }
        }

        /// <summary>
        /// The transaction passed in is not inspected; any grant callback leads to finalization.
        /// </summary>
        private void ItemGrantedCallback(HeroesNimbleMtxTransaction transaction)
        {
            HeroesNimbleMtxWrapper.FinalizeTransaction(PurchaseReceipt.TransactionId, FinalizeTransactionCallback);
        }

        private void FinalizeTransactionCallback(HeroesNimbleMtxTransaction transaction)
        {
            // Any finalize callback counts as done; the transaction argument is ignored.
            Logger.LogDebug("MTX", "[NimbleFinalizeFulfilledPurchaseCommand] Transaction finalized");

            Release();
        }
    }
}
