using strange.extensions.command.impl;
using System.Collections.Generic;
using ValidationAndParsing;

namespace BravoNor.Store {
    using Catalog = ValidationAndParsing.Catalog;

    /// <summary>
    /// Process an platform SKU by looking at it's associated SKU and it's pack ID's
    /// Then use it to show a pack preview screen.
    ///
    /// The motivation is so when we show an offer or card effect we only have to
    /// link to ONE resource, the platform SKU. 
    /// </summary>
    public class ShowPackPreviewFromPlatformSkuCommand : Command {
        [Inject]
        public string PlatformSkuId { private get; set; }
        [Inject]
        public ShowPackPreviewScreenSignal ShowPackPreviewScreenSignal { private get; set; }
        [Inject]
        public CatalogService CatalogService { private get; set; }

        public override void Execute () {
            CatalogService.GetCatalog (WeGotACatalog);
        }

        /// <summary>
        /// Every failure here returns silently with no screen and no message: a failed catalog
        /// fetch, an unknown platform SKU, or a SKU with no pack items.
        /// </summary>
        private void WeGotACatalog (bool success, Catalog catalog) {
            if (!success) {
                return;
            }

            Sku skuForPlatform = catalog.GetSkuFromPlatformIdentifier (this.PlatformSkuId);
            if (skuForPlatform == null) {
                return;
            }

            List<string> packIds = new List<string> ();
            foreach (FulfillmentItem fulfillmentItem in skuForPlatform.FulfillmentItems) {
                // Only "pack" fulfillment items that have a pack id are previewed; other item
                // kinds are skipped.
                if (fulfillmentItem.FulfillmentType == "pack" &&
                    !string.IsNullOrEmpty (fulfillmentItem.PackId)) {
                    packIds.Add (fulfillmentItem.PackId);
                }
            }

            // An empty list would open an empty preview, so nothing is dispatched.
            if (packIds.Count > 0) {
                ShowPackPreviewScreenSignal.Dispatch (packIds);
            }
        }
    }
}
