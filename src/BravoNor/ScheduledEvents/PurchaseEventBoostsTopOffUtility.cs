/*
 * Works out how many event boosts the player can still hold, picks the cheapest gem-priced catalog
 * sku that fills that space, and starts its purchase. The catalog is requested after injection and
 * cached, and until it arrives sku lookups return null and request it again. Candidate skus come
 * from the boost sku group in the events configuration whose name is read from a GATS string
 * property. The purchase carries a callback that saves the top-off product's purchase count into
 * local data.
 */
using System.Collections.Generic;
using BravoNor.Common;
using BravoNor.Engine;
using BravoNor.Engine.Data;
using BravoNor.LocalDataStore;
using BravoNor.Purchasing;
using ValidationAndParsing;

namespace BravoNor.ScheduledEvents
{
    using Catalog = ValidationAndParsing.Catalog;
    /// <summary>
    /// A zero QuantityNeeded with a null Sku means there is no room for boosts. A positive quantity
    /// with a null Sku means no sku is being offered.
    /// </summary>
    public class EventTopOffPurchaseInfo
    {
        public int QuantityNeeded;
        public Sku Sku;
    }

    public class PurchaseEventBoostsTopOffUtility
    {
        public const string BOOSTS_TOP_OFF_PRODUCT_ID = "eventBoostTopoff";
        public const string SKU_BOOSTS_TOPOFF_GROUP_NAME_GATS_KEY = "PurchaseEventBoostTopOffSkuGroupName";

        private Catalog Catalog;

        [Inject]
        public ScheduledEventBoostProvider ScheduledEventBoostProvider { private get; set; }

        [Inject]
        public EventsConfigurationDataService EventsConfigurationDataService { private get; set; }

        [Inject]
        public ScheduledEventsUtility ScheduledEventsUtility { private get; set; }

        [Inject]
        public GatsClientInterface GatsClient { private get; set; }

        [Inject]
        public CatalogService CatalogService { private get; set; }

        [Inject]
        public PurchaseInfoProvider PurchaseInfoProvider { private get; set; }

        [Inject]
        public LocalDataProvider LocalDataProvider { private get; set; }

        [Inject]
        public HandlePurchaseOrPopGemStoreSignal HandlePurchaseOrPopGemStoreSignal { private get; set; }

        [Inject]
        public ChannelLogger ChannelLogger { private get; set; }

        [PostConstruct]
        public void Init()
        {
            UpdateCatalog();
        }

        private void UpdateCatalog()
        {
            // The callback may run later. On failure Catalog is left as it was, so an earlier
            // loaded catalog is kept.
            CatalogService.GetCatalog((bool isSuccess, Catalog catalog) =>
            {
                if (!isSuccess)
                {
                    ChannelLogger.LogWarning("SCHEDULED_EVENTS", "Unable to get catalog for event boost top-off purchasing");
                    return;
                }

                Catalog = catalog;
            });
        }

        public EventTopOffPurchaseInfo GetTopOffPurchaseInfo()
        {
            int availableBoostSpace = ScheduledEventBoostProvider.AvailableSpace();
            if (availableBoostSpace < 1)
            {
                // There's no room for boosts, so quantity needed is zero and no SKU can be found
                return new EventTopOffPurchaseInfo();
            }

            EventConfiguration currentEvent = ScheduledEventsUtility.GetEventConfigurationForCurrentUtcTime();
            if (currentEvent == null || ScheduledEventsUtility.HasUserCompletedEvent(currentEvent.EventId))
            {
                // Either there's no event happening right now so no sense in buying boosts OR
                // there is an event happening but the user has already completed it, so they can
                // just go play the event instead
                return new EventTopOffPurchaseInfo { QuantityNeeded = availableBoostSpace };
            }
            
            // This is reached only when there is room for at least one boost and the current event
            // is not completed. The sku may still be null.
            Sku sku = GetSkuForQuantity(availableBoostSpace);
            return new EventTopOffPurchaseInfo { QuantityNeeded = availableBoostSpace, Sku = sku };
        }

        public void TryPurchase(Sku sku)
        {
            // The request goes to HandlePurchaseOrPopGemStoreSignal with a callback that records
            // the top-off purchase count before fulfillment.
            PurchaseRequest request = new PurchaseRequest
            {
                PlatformSkuId = sku.Id,
                PreFulfillmentCallback = CaptureCurrentBoostsTopOffProductPurchaseCount
            };

            HandlePurchaseOrPopGemStoreSignal.Dispatch(request);
        }

        private void CaptureCurrentBoostsTopOffProductPurchaseCount()
        {
            LocalData localData = LocalDataProvider.GetLocalData();
            // Stores the product's purchase count as it stands when the callback runs, then
            // persists local data at once.
            localData.EventBoostsTopOffPurchaseCheck = PurchaseInfoProvider.PurchaseCountForProduct(BOOSTS_TOP_OFF_PRODUCT_ID);
            LocalDataProvider.PersistLocalData();
        }
        
        private Sku GetSkuForQuantity(int quantityNeeded)
        {
            // A missing catalog gives no sku for this call. The reload started here can only help
            // later calls.
            if (Catalog == null)
            {
                ChannelLogger.LogWarning("SCHEDULED_EVENTS", "Catalog not already loaded to lookup event boost skus. Perhaps cheats were opened before we had a catalog downloaded.");

                UpdateCatalog();
                
                return null;
            }

            IEnumerable<string> skus = GetSkus();
            if (skus == null)
            {
                // This could be expected if we are in an event that doesn't have any sales running.
                return null;
            }

            Sku lowestCostSkuThatGrantsEnoughBoosts = null;
            // Keeps a running best across the group. Ids missing from the catalog are logged and
            // skipped.
            foreach (string skuId in skus)
            {
                Sku skuUnderConsideration = Catalog.GetSku(skuId);
                if (skuUnderConsideration == null)
                {
                    ChannelLogger.LogError("SCHEDULED_EVENTS", string.Format("Unable to get sku with id '{0}' from catalog for event boosts purchase", skuId));
                    continue;
                }

                lowestCostSkuThatGrantsEnoughBoosts = LowestCostSkuThatGrantsEnoughBoosts(skuUnderConsideration, lowestCostSkuThatGrantsEnoughBoosts, quantityNeeded);
            }

            return lowestCostSkuThatGrantsEnoughBoosts;
        }

        private IEnumerable<string> GetSkus()
        {
            EventsConfiguration eventsConfiguration = EventsConfigurationDataService.GetEventsConfiguration();
            string skuGroupName = GatsClient.GetStringProperty(SKU_BOOSTS_TOPOFF_GROUP_NAME_GATS_KEY, string.Empty);
            ChannelLogger.LogDebug("SCHEDULED_EVENTS", string.Format("Looking up event boosts top off sku group '{0}'", skuGroupName));

            // An empty group name, no configuration, no boost groups, or no group with this name
            // all give null and an error log.
            if (string.IsNullOrEmpty(skuGroupName) || eventsConfiguration == null || eventsConfiguration.EventBoostSkuGroups == null || !eventsConfiguration.EventBoostSkuGroups.ContainsKey(skuGroupName))
            {
                ChannelLogger.LogError("SCHEDULED_EVENTS", string.Format("No skus configured for group:'{0}' for event boosts purchase", skuGroupName));
                return null;
            }

            EventBoostSkuGroup skuGroup = eventsConfiguration.EventBoostSkuGroups[skuGroupName];
            return skuGroup.Skus;
        }

        /// <summary>
        /// Returns whichever of the candidate and the current best should be kept. A gem-priced
        /// candidate that grants enough boosts replaces the best only if there is no best yet or it
        /// costs strictly less, so on equal cost the earlier sku stays. Example: needing 5 with a
        /// best costing 40, a candidate granting 6 for 30 wins, but one granting 4 for 10 does not.
        /// </summary>
        private Sku LowestCostSkuThatGrantsEnoughBoosts(Sku skuUnderConsideration, Sku lowestCostSkuThatGrantsEnoughBoosts, int quantityNeeded)
        {
            // Ignore skus that aren't priced in gems.
            if (skuUnderConsideration.Currency != "gems")
            {
                return lowestCostSkuThatGrantsEnoughBoosts;
            }

            return GrantsEnoughBoosts(skuUnderConsideration, quantityNeeded) && (lowestCostSkuThatGrantsEnoughBoosts == null || skuUnderConsideration.Cost < lowestCostSkuThatGrantsEnoughBoosts.Cost) ? skuUnderConsideration : lowestCostSkuThatGrantsEnoughBoosts;
        }

        /// <summary>
        /// True if any single eventBoosts fulfillment item gives at least the needed quantity.
        /// Quantities from separate items are not added together.
        /// </summary>
        private bool GrantsEnoughBoosts(Sku sku, int quantityNeeded)
        {
            for (int i = 0; i < sku.FulfillmentItems.Count; i++)
            {
                FulfillmentItem fulfillmentItem = sku.FulfillmentItems[i];
                if (fulfillmentItem.FulfillmentType == "eventBoosts" && 
                    fulfillmentItem.Quantity >= quantityNeeded)
                {
                    return true;
                }
            }
            return false;
        }
    }

}
