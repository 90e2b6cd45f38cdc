/*
 * Turns a catalog JSON document into a Catalog of products and their SKUs. Parse walks each
 * product, reads its optional coolOff and maxPurchasesPerUser, and hands its sku list to
 * ParseSkusForProduct. That method builds each Sku with its fulfillment items and registers
 * non-silver SKUs by id and by platform identifier. A cash SKU gets one identifier per entry in
 * the caller's platform prefix map, taken from the sku's "ids" object or built as prefix plus sku
 * id. Other currencies are indexed by their own id. The result is a private CatalogImpl whose
 * lookups return null for unknown keys.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MiniJSON;
using BravoNor.Engine;

namespace ValidationAndParsing {
    public class JsonCatalogParser {
        public const string FULFILLMENT_TYPE_GEMS = "gems";
        public const string FULFILLMENT_TYPE_PACKS = "pack";
        public const string FULFILLMENT_TYPE_EVENT_POINTS = "eventPoints";
        public const string FULFILLMENT_TYPE_EVENT_BOOSTS = "eventBoosts";
        public const string FULFILLMENT_TYPE_CARDS = "cards";

        /// <summary>
        /// Must be injected before Parse runs, because the unparseable-input path and duplicate
        /// cash platform identifiers both log through it.
        /// </summary>
        [Inject]
        public ChannelLogger Logger {
            private get;
            set;
        }

        /// <summary>
        /// Returns null, after logging, when the JSON is not an object. A missing "products", "id",
        /// "type" or "skus" key throws. A repeated product id throws on ProductsById.Add, after
        /// that product's SKUs have already been registered.
        /// </summary>
        public virtual Catalog Parse(string json, IDictionary<string, string> platformDefaultPrefixes ) {
            var data = Json.Deserialize(json) as Dictionary<string, object>;

            var catalog = new CatalogImpl {
                    Products = new List<Product>(),
                    ProductsById = new Dictionary<string, Product>(),
                    AllSkus = new Dictionary<string, Sku>(),
                    AllSkusByPlatformIdentifier = new Dictionary<string, Sku>(),
                    PlatformDefaultPrefixes = platformDefaultPrefixes
            };

            if (data == null) {
                Logger.LogError("CATALOG", "Nothing in catalog, or could not parse json");
                return null;
            }

            var products = data["products"] as List<object>;
            foreach (var parsedProduct in products) {
                var product = parsedProduct as Dictionary<string, object>;
                var skus = new List<Sku>();
                var productEntity = new Product {
                        Id = (string) product["id"],
                        Type = (string) product["type"],
                        CoolOff = ParseOptionalTimeSpan("coolOff", product),
                        Skus = skus,
                };

                // -1 is used when the key is absent, the same value Sku defaults to. The value is
                // copied onto every SKU of this product.
                var maxPurchasesPerUser = -1;
                if (product.ContainsKey("maxPurchasesPerUser")) {
                    maxPurchasesPerUser = (int)product["maxPurchasesPerUser"];
                }
                // productEntity already holds this skus list, so the SKUs added here appear on the
                // product; silver SKUs are left out of it.
                ParseSkusForProduct(product["skus"] as IEnumerable<object>, skus, productEntity.Id, catalog, maxPurchasesPerUser);
                catalog.Products.Add(productEntity);
                catalog.ProductsById.Add(productEntity.Id, productEntity);
            }
            return catalog;
        }

        /// <summary>
        /// Returns null when the key is missing or its value is not a string. Otherwise it uses
        /// TimeSpan.Parse, which throws on a malformed string; "01:30:00", for example, gives 1
        /// hour 30 minutes.
        /// </summary>
        private TimeSpan? ParseOptionalTimeSpan(string key, Dictionary<string, object> parsedProduct) {
            string timespanStr = null;
            if (parsedProduct.ContainsKey(key)) {
                timespanStr = parsedProduct[key] as string;
            }
            return timespanStr != null ? new TimeSpan?(TimeSpan.Parse(timespanStr)) : null;
        }

        /// <summary>
        /// Every SKU is built, so a bad fulfillment entry throws even on a silver SKU. Only
        /// non-silver SKUs reach the platform index, the product's list and AllSkus; AllSkus.Add
        /// throws on a repeated sku id.
        /// </summary>
        private void ParseSkusForProduct(IEnumerable<object> parsedSkus, ICollection<Sku> productsSkus, string productId, CatalogImpl catalog, int maxProductPurchasesPerUser) {
            foreach (var parsedSku in parsedSkus) {
                var skuData = parsedSku as Dictionary<string, object>;
                var sku = new Sku {
                        Id = (string) skuData["id"],
                        ProductId = productId,
                        Currency = (string) skuData["currency"],
                        Cost = (int) skuData["cost"],
                        FulfillmentItems = ParseFulfillmentItems(skuData),
                        MaxAllowedPurchaseQuantity = maxProductPurchasesPerUser
                };

                // Silver skus are parsed but not counted as product skus.
                if (sku.Currency != "silver") {
                    AddPlatformIdentifiersForSku(sku, skuData, catalog);
                    productsSkus.Add(sku);
                    catalog.AllSkus.Add(sku.Id, sku);
                }
            }
        }

        /// <summary>
        /// Non-cash SKUs are indexed under their plain id, so GetSkuFromPlatformIdentifier finds
        /// them too. A key clash throws from Add here, while the cash path logs it and carries on.
        /// </summary>
        private void AddPlatformIdentifiersForSku(Sku sku, IDictionary<string, object> parsedSku, CatalogImpl catalog) {
            switch (sku.Currency) {
                case "cash":
                    AddPlatformIdentifiersForCashSku(sku, parsedSku, catalog);
                    return;
               default:
                    catalog.AllSkusByPlatformIdentifier.Add(sku.Id, sku);
                    return;
            }
        }

        /// <summary>
        /// For each platform in PlatformDefaultPrefixes, uses the sku's own id from its "ids"
        /// object when there is one, else prefix plus sku id. For example, prefix "x." and sku
        /// "gold100" give "x.gold100". The sku keeps the full platform-to-identifier map even when
        /// indexing one identifier fails.
        /// </summary>
        private void AddPlatformIdentifiersForCashSku(Sku sku, IDictionary<string, object> parsedSku, CatalogImpl catalog) {
            var platformIdentifiers = new Dictionary<string, string>(catalog.PlatformDefaultPrefixes.Count);

            object idsDictObject;
            parsedSku.TryGetValue("ids", out idsDictObject);
            // A missing "ids" key leaves idsDictObject null, and the cast passes null through; a
            // value that is not a dictionary throws here.
            var parsedCashIds = (Dictionary<string,object>)idsDictObject;

            foreach (var kvp in catalog.PlatformDefaultPrefixes) {
                object accessor = null;
                if (parsedCashIds != null) {
                    parsedCashIds.TryGetValue(kvp.Key, out accessor);
                }

                // An explicit value that is not a string throws on the cast. Only a missing entry
                // falls back to the prefix form.
                string platformIdentifier = (string) accessor ?? kvp.Value + sku.Id;

                platformIdentifiers.Add(kvp.Key, platformIdentifier);
                // A duplicate identifier is logged and skipped, so the SKU indexed first under it
                // stays.
                try {
                    catalog.AllSkusByPlatformIdentifier.Add(platformIdentifier, sku);
                } catch (Exception e) {
                    Logger.LogError("CATALOG", "Threw exception when adding platform identifier for platformIdentifier " + platformIdentifier + " and cash sku " + sku.Id + ": " + e.Message);
                }
            }

            sku.PlatformIdentifiers = platformIdentifiers;
        }

        /// <summary>
        /// Every entry reads "type" and "quantity", and pack entries also read "packId". An unknown
        /// type throws InvalidOperationException naming the type and the sku id. A missing
        /// "fulfillment" key throws before the loop.
        /// </summary>
        private IList<FulfillmentItem> ParseFulfillmentItems(IDictionary<string, object> parsedSku) {
            var list = new List<FulfillmentItem>();
            var fulfillmentItems = parsedSku["fulfillment"] as IList<object>;
            foreach (var fulfillment in fulfillmentItems) {
                var fillment = fulfillment as Dictionary<string, object>;
                var type = (string) fillment["type"];

                switch (type) {
                case FULFILLMENT_TYPE_GEMS:
                    list.Add(new FulfillmentItem { FulfillmentType = FULFILLMENT_TYPE_GEMS, Quantity = (int)fillment["quantity"] });
                    break;
                case FULFILLMENT_TYPE_PACKS:
                    var newFulfillment = new FulfillmentItem { FulfillmentType = FULFILLMENT_TYPE_PACKS, Quantity = (int)fillment["quantity"] };
                    newFulfillment.PackId = (string) fillment["packId"];
                    list.Add(newFulfillment);
                    break;
                case FULFILLMENT_TYPE_EVENT_POINTS:
                    list.Add(new FulfillmentItem { FulfillmentType = FULFILLMENT_TYPE_EVENT_POINTS, Quantity = (int)fillment["quantity"] });
                    break;
                case FULFILLMENT_TYPE_EVENT_BOOSTS:
                    list.Add(new FulfillmentItem { FulfillmentType = FULFILLMENT_TYPE_EVENT_BOOSTS, Quantity = (int)fillment["quantity"] });
                    break;
                case FULFILLMENT_TYPE_CARDS:
                    list.Add(new FulfillmentItem { FulfillmentType = FULFILLMENT_TYPE_CARDS, Quantity = (int)fillment["quantity"] });
                    break;
                default:
                    throw new InvalidOperationException("Unknown fulfillment type: " + fillment["type"] + " for sku: " +
                                                        parsedSku["id"]);
                }
            }
            return list;
        }

        /// <summary>
        /// Backing store for the Catalog that Parse returns. The parser fills its collections, and
        /// they are handed out directly, so GetProducts exposes the live list. Every lookup returns
        /// null when its key is absent.
        /// </summary>
        private class CatalogImpl : Catalog {
            public IList<Product> Products;
            public Dictionary<string, Product> ProductsById;
            public IDictionary<string, Sku> AllSkus;
            public IDictionary<string, Sku> AllSkusByPlatformIdentifier;
            public IDictionary<string, string> PlatformDefaultPrefixes;


            public Sku GetSkuFromPlatformIdentifier(string platformIdentifier) {
                Sku result;
                AllSkusByPlatformIdentifier.TryGetValue(platformIdentifier, out result);
                return result;
            }

            public Sku GetSku(string skuId) {
                Sku result;
                AllSkus.TryGetValue(skuId, out result);
                return result;
            }

            public IList<Product> GetProducts() {
                return Products;
            }

            public Product GetProductById(string productId) {
                Product p;
                ProductsById.TryGetValue(productId, out p);
                return p;
            }
        }
    }
}
