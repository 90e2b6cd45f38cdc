/*
 * One purchasable option of a product: price, currency, rewards, per-user purchase limit and
 * per-platform store identifiers.
 */
using System.Collections.Generic;
using BravoNor.Engine.Utilities;

namespace ValidationAndParsing {
    public class Sku {
        public string Id;
        public string ProductId;
        public string Currency;
        public int Cost;
        public IList<FulfillmentItem> FulfillmentItems = new List<FulfillmentItem>();
        /// <summary>
        /// -1 unless the product sets maxPurchasesPerUser.
        /// </summary>
        public int MaxAllowedPurchaseQuantity = -1;
        public Dictionary<string, string> PlatformIdentifiers;


        /// <summary>
        /// A non-cash SKU returns its own id for any platform. A cash SKU looks the platform up in
        /// PlatformIdentifiers. An unknown platform yields null from TryGetValue, and the initial
        /// value is returned only when PlatformIdentifiers is null.
        /// </summary>
        public string GetSkuIdForPlatform(string purchasingPlatform) {
            if (Currency != "cash") {
                return Id;
            }

            string ret = "";
            if (PlatformIdentifiers != null) {
                PlatformIdentifiers.TryGetValue(purchasingPlatform, out ret);
            }
            return ret;
        }


        public override string ToString() {
            string fulfillmentString = (FulfillmentItems == null ? "<none>" : FulfillmentItems.ListToString(", "));
            string skuString = (PlatformIdentifiers == null ? "<none>" : PlatformIdentifiers.ToDebugString());
            return (string.Format("Id: {0}, Cost: {1}, Currency: {2}, FulfillmentItems: {3}, MaxAllowedPurchaseQuantity: {4}, PlatformIdentifiers: {5}, ProductId: {6}",
                Id, Cost, Currency, fulfillmentString, MaxAllowedPurchaseQuantity, skuString, ProductId));
        }
    }
}
