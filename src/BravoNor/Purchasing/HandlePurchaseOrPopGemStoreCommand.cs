/*
 * Decides whether a purchase request can go ahead or the player must first be sent to the gem
 * store. Execute retains the command and fetches the catalog asynchronously, and the callback
 * looks up the request's sku there. For gem-priced skus it compares the player's total gems with
 * the expected cost, taking that cost from the catalog when the request has none, and on a
 * shortfall dispatches the gem store signal with the missing amount. Otherwise the request is
 * forwarded with HandleCompletion as its callback, which releases the command.
 */
using ValidationAndParsing;
using BravoNor.Application;
using BravoNor.Inventory;
using BravoNor.Engine;
using BravoNor.Engine.Data;

namespace BravoNor.Purchasing
{
    public class HandlePurchaseOrPopGemStoreCommand : HeroesCommand
    {
        private const string OUT_OF_SILVER_ERROR_DIALOG_LOC_KEY = "OOC_STORE_TITLE";

        [Inject]
        public PurchaseRequest PurchaseRequest { private get; set; }

        [Inject]
        public CatalogService CatalogService { private get; set; }

        [Inject]
        public PlayerInventoryHolder PlayerInventoryHolder { private get; set; }

        [Inject]
        public HandlePurchaseRequestSignal HandlePurchaseRequestSignal { private get; set; }

        [Inject]
        public ShowGemStoreSignal ShowGemStoreSignal { private get; set; }

        [Inject]
        public ChannelLogger ChannelLogger { private get; set; }

        public override void Execute()
        {
            ChannelLogger.LogDebug("MTX", $"[HandlePurchaseOrPopGemStoreCommand] Execute for: {PurchaseRequest}");
            Retain();
            CatalogService.GetCatalog(HandleGetSkuInfo);
        }

        private void HandleGetSkuInfo(bool success, ValidationAndParsing.Catalog catalog)
        {
            ChannelLogger.LogDebug("MTX", $"[HandlePurchaseOrPopGemStoreCommand] HandleGetSkuInfo success: {success}");
            if (!success)
            {
                // A failed catalog fetch releases the command without forwarding the request or
                // showing anything.
                Release();
                return;
            }

            var sku = catalog.GetSkuFromPlatformIdentifier(PurchaseRequest.PlatformSkuId);
            if (sku.Currency == "gems")
            {
                if (!PurchaseRequest.ExpectedCost.HasValue)
                {
                    // A cost already set by the caller takes precedence over the catalog price.
                    PurchaseRequest.ExpectedCost = sku.Cost;
                }
                var localInventory = PlayerInventoryHolder.GetLocalPlayerInventory();
                if (localInventory.GetTotalGems() < PurchaseRequest.ExpectedCost.Value)
                {
                    ChannelLogger.LogDebug("MTX", "[HandlePurchaseOrPopGemStoreCommand] HandleGetSkuInfo Not enough gems for purchase");
                    // Released here because the request goes to the gem store instead of being
                    // forwarded, so no completion callback will arrive.
                    HandleCompletion();

                    // For example, a cost of 120 with 45 gems held sends 75 to the gem store.
                    int additionalGemsNeeded = PurchaseRequest.ExpectedCost.Value - localInventory.GetTotalGems();
                    ShowGemStoreSignal.Dispatch(additionalGemsNeeded, PurchaseRequest);
                    return;
                }
            }
            // Non-gem skus skip the balance check and are always forwarded.
            HandlePurchaseRequestSignal.Dispatch(PurchaseRequest, HandleCompletion);
        }

        private void HandleCompletion()
        {
            ChannelLogger.LogDebug("MTX", "[HandlePurchaseOrPopGemStoreCommand] HandleCompletion");
            Release();
        }
    }
}
