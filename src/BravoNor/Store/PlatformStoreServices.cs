/*
 * Price lookups for platform SKU ids. Each service answers through a callback with a success flag
 * and a map from SKU id to display price text. The cheat service builds US dollar prices from the
 * game catalog. The Nimble and Origin services match ids against the platform catalog or offers
 * and take the localized price as given. The cheatable service forwards each call to one of two
 * named injections according to a debug flag. In every case, ids without a match are left out of
 * the map.
 */
using System;
using System.Collections.Generic;
using BravoNor.Cheats;
using BravoNor.Engine;
using BravoNor.Origin;
using BravoNor.Purchasing;
using ValidationAndParsing;

namespace BravoNor.Store
{
    using Catalog = ValidationAndParsing.Catalog;

    public class StoreData
    {
        /// <summary>
        /// Display-ready price text, including the currency symbol and formatting.
        /// </summary>
        public string PriceWithCurrencyAndFormat;
    }

    public class CheatPlatformStoreService : PlatformStoreService
    {
        /// <summary>
        /// Dollars, then cents padded to two digits.
        /// </summary>
        private const string US_DOLLARS_AND_CENTS_FORMAT = "${0}.{1}";

        [Inject]
        public CatalogService CatalogService { private get; set; }

        public void StoreDataForSkus(IEnumerable<string> platformSkuIds, Action<bool, IDictionary<string, StoreData>> onCompletion) 
        {
            // The catalog is fetched on every call; a failed fetch reports false with a null map.
            CatalogService.GetCatalog((bool catalogSuccess, Catalog catalog) =>
            {
                if(catalogSuccess)
                {
                    Dictionary<string, StoreData> storeData = new Dictionary<string, StoreData>();
                    // Requested ids must be distinct, because Dictionary.Add throws on a repeated
                    // key; ids that are not in the catalog are skipped.
                    foreach (string platformSkuId in platformSkuIds)
                    {
                        Sku sku = catalog.GetSkuFromPlatformIdentifier(platformSkuId);
                        if (sku != null)
                        {
                            storeData.Add(platformSkuId, new StoreData
                            {
                                PriceWithCurrencyAndFormat = FormatCost(sku.Cost)
                            });
                        }
                    }

                    onCompletion(true, storeData);
                }
                else
                {
                    onCompletion(false, null);
                }
            });
        }

        private string FormatCost(int costInCents)
        {
            // Integer division and remainder split the cents: 1999 gives 19 and 99, so "$19.99";
            // 705 gives 7 and 5, and D2 pads the 5 to "$7.05".
            int dollars = costInCents / 100;
            int cents = costInCents % 100;
            return string.Format(US_DOLLARS_AND_CENTS_FORMAT, dollars, cents.ToString("D2"));
        }
    }

    public class NimblePlatformStoreService : PlatformStoreService
    {
        [Inject]
        public NimbleCatalogProvider NimbleCatalogProvider { private get; set; }

        [Inject]
        public ChannelLogger Logger {
            private get;
            set;
        }

        public void StoreDataForSkus(IEnumerable<string> platformSkuIds, Action<bool, IDictionary<string, StoreData>> onCompletion) 
        {
            NimbleCatalogProvider.GetNimbleCatalog((bool success, NimbleBridge_MTXCatalogItem[] items) =>
            {
                if (!success)
                {
                    // On failure, a warning is logged and the caller receives false with a null
                    // map.
                    Logger.LogWarning("MTX", "[NimblePlatformStoreService] StoreDataForSkus FAILED");
                   onCompletion(success, null);
                   return;
                }
                
                Dictionary<string, StoreData> storeData = new Dictionary<string, StoreData>();
                // Every catalog item is scanned for each requested id, and the indexer assignment
                // lets a later item with the same SKU overwrite an earlier one.
                foreach (string platformSkuId in platformSkuIds)
                {
                    foreach (NimbleBridge_MTXCatalogItem item in items)
                    {
                        if (item.GetSku() == platformSkuId)
                        {
                            storeData[platformSkuId] = new StoreData
                            {
                                PriceWithCurrencyAndFormat = item.GetPriceWithCurrencyAndFormat()
                            };
                        }
                    }
                }
                // success is always true here, because the false case returned above.
                onCompletion(success, storeData);
            });
        }
    }

    public class OriginPlatformStoreService : PlatformStoreService
    {
        [Inject]
        public IOriginClient OriginClient { get; set; }

        [Inject]
        public OriginErrorSignal OriginErrorSignal { get; set; }

        [Inject]
        public ChannelLogger ChannelLogger { get; set; }

        /// <summary>
        /// Request state is kept between StoreDataForSkus and the asynchronous OnOffersReceived. A
        /// new call replaces both fields, so the callback answers whichever request was made last.
        /// </summary>
        private IEnumerable<string> PlatformSkus;
        private Action<bool, IDictionary<string, StoreData>> OnCompletionCallback;

        public void StoreDataForSkus(IEnumerable<string> platformSkuIds, Action<bool, IDictionary<string, StoreData>> onCompletion)
        {
            PlatformSkus = platformSkuIds;
            OnCompletionCallback = onCompletion;
            OriginClient.QueryOffers(OnOffersReceived);
        }

        private void OnOffersReceived(List<OriginOffer> offers, string error)
        {
            // A non-empty error string alone decides failure, and offers is not read in that case.
            if (!string.IsNullOrEmpty(error))
            {
                ChannelLogger.LogWarning("MTX", $"Getting catalog from Origin failed: {error}");
                OnCompletionCallback(false, null);
            }
            else
            {
                Dictionary<string, StoreData> storeData = new Dictionary<string, StoreData>();

                ChannelLogger.LogDebug("ORIGIN", $"MTX - {offers.Count} offers");

                for (int i = 0; i < offers.Count; i++)
                {
                    OriginOffer offer = offers[i];
                    ChannelLogger.LogDebug("ORIGIN", $"[ORIGINMTX] {i} - ID {offer.OfferId} > {offer.LocalizedPrice}");

                    // Each offer is checked against every requested id. A repeated OfferId
                    // overwrites the earlier price, and requested ids with no offer stay absent.
                    foreach(string sku in PlatformSkus)
                    {
                        if(sku == offer.OfferId)
                        {
                            storeData[sku] = new StoreData
                            {
                                PriceWithCurrencyAndFormat = offer.LocalizedPrice
                            };
                        }
                    }
                }

                OnCompletionCallback(true, storeData);
            }
        }
    }

    public class CheatablePlatformStoreService : PlatformStoreService 
    {
        [Inject]
        public DebugConfig DebugConfig { private get; set; }

        [Inject(PlatformStoreServiceNamedInjection.CheatPlatformStoreService)]
        public PlatformStoreService CheatsPlatformStoreService { private get; set; }

        [Inject(PlatformStoreServiceNamedInjection.ReleasePlatformStoreService)]
        public PlatformStoreService ReleasePlatformStoreService { private get; set; }

        public void StoreDataForSkus(IEnumerable<string> platformSkuIds, Action<bool, IDictionary<string, StoreData>> onCompletion) 
        {        
            // The flag is read on every call, so changing it switches the price source for later
            // requests.
            if (DebugConfig.UseCheatsPurchaseFlow)
            {
                CheatsPlatformStoreService.StoreDataForSkus(platformSkuIds, onCompletion);
            }
            else
            {
                ReleasePlatformStoreService.StoreDataForSkus(platformSkuIds, onCompletion);
            }
        }
    }
}
