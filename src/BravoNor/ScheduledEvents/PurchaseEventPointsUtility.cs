/*
 * Finds how many event points the player still needs to reach an event's next reward threshold,
 * and picks the cheapest gem-priced sku that grants at least that many. The candidates are the sku
 * list at the player's current threshold index, within the point sku group named by a GATS string
 * property. The catalog is fetched after injection and cached, and lookups made before it loads
 * return null and request it again.
 */
using System;
using System.Collections.Generic;
using BravoNor.Common;
using BravoNor.Engine;
using BravoNor.Inventory;
using ValidationAndParsing;

namespace BravoNor.ScheduledEvents
{
    using Catalog = ValidationAndParsing.Catalog;
    public class PurchaseEventPointsInfo
    {
        /// <summary>
        /// Zero points with a null Sku means there is nothing to buy toward.
        /// </summary>
        public int PointsToNextThreshold;
        public Sku Sku;
    }

    public class PurchaseEventPointsUtility
    {
        public const string SKU_POINTS_GROUP_NAME_GATS_KEY = "PurchaseEventPointsSkuGroupName";

        private Catalog Catalog;

        [Inject]
        public ScheduledEventsUtility ScheduledEventsUtility { private get; set; }

        [Inject]
        public EventsConfigurationDataService EventsConfigurationDataService { private get; set; }

        [Inject]
        public GatsClientInterface GatsClient { private get; set; }

        [Inject]
        public CatalogService CatalogService { private get; set; }

        [Inject]
        public ChannelLogger ChannelLogger { private get; set; }

        [PostConstruct]
        public void Init()
        {
            UpdateCatalog();
        }

        private void UpdateCatalog()
        {
            CatalogService.GetCatalog((bool isSuccess, Catalog catalog) =>
            {
                if (!isSuccess)
                {
                    ChannelLogger.LogWarning("SCHEDULED_EVENTS", "Unable to get catalog for event point purchasing");
                    return;
                }

                Catalog = catalog;
            });
        }

        public PurchaseEventPointsInfo GetNextThresholdPurchaseInfo(EventConfiguration eventConfiguration)
        {
            PurchaseEventPointsInfo info = new PurchaseEventPointsInfo();

            int pointsEarnedSoFar = ScheduledEventsUtility.GetEarnedEventPointsForEvent(eventConfiguration.EventId);

            int currentThreshold = ScheduledEventRewardThresholdUtilities.GetCurrentThresholdIndex(pointsEarnedSoFar, eventConfiguration.Thresholds);
            if (currentThreshold <= -1)
            {
                // Either the user hasn't earned any points yet, or they are beyond the final threshold.
                // Either way, there isn't a logical threshold for them to be purchasing to - so just return empty
                // PurchaseEventPointsInfo
                return info;
            }

            // Find the next threshold. If we can't find one, then just return everything as 0
            int nextThreshold = GetThresholdTotalPoints(pointsEarnedSoFar, eventConfiguration);
            // A zero from GetThresholdTotalPoints means no threshold lies above the earned points,
            // so zero points are needed. Example: with thresholds 100, 250, 500 and 180 points
            // earned, the next threshold is 250 and 70 points remain.
            info.PointsToNextThreshold = nextThreshold > 0 ? nextThreshold - pointsEarnedSoFar : 0;

            //look up the skus from gats & config
            info.Sku = GetSkuForPointsNeeded(info.PointsToNextThreshold, currentThreshold);

            return info;
        }

        /// <summary>
        /// Returns the first threshold in list order that exceeds the earned points, or 0 if none
        /// does. A threshold equal to the earned points does not count as the next one.
        /// </summary>
        private int GetThresholdTotalPoints(int pointsEarnedSoFar, EventConfiguration eventConfiguration)
        {
            for (int thresholdIndex = 0; thresholdIndex < eventConfiguration.Thresholds.Count; thresholdIndex++)
            {
                int threshold = eventConfiguration.Thresholds[thresholdIndex];
                if (threshold > pointsEarnedSoFar)
                {
                    return threshold;
                }
            }

            return 0;
        }
        
        private Sku GetSkuForPointsNeeded(int pointsToNextThreshold, int currentThreshold)
        {
            List<List<string>> skuThresholds = GetSkuThresholdsPerGatsAndConfig();
            if (skuThresholds == null)
            {
                ChannelLogger.LogDebug("SCHEDULED_EVENTS", "No event point sku groups configured");
                return null;
            }

            // The sku lists are indexed by the current threshold, so the group needs a list for
            // every index up to it. For example, index 2 needs at least three lists.
            if (skuThresholds.Count <= currentThreshold)
            {
                ChannelLogger.LogDebug("SCHEDULED_EVENTS", string.Format("No event point sku groups configured for threshold: {0}", currentThreshold));
                return null;
            }

            // A missing catalog gives no sku for this call, and the reload started here only helps
            // later calls.
            if (Catalog == null)
            {
                ChannelLogger.LogWarning("SCHEDULED_EVENTS", "Catalog not already loaded to lookup event point skus. Perhaps cheats were opened before we had a catalog downloaded.");

                UpdateCatalog();
                
                return null;
            }

            List<string> skus = skuThresholds[currentThreshold];

            Sku bestSku = null;
            // Starting at int.MaxValue lets the first qualifying sku win. Because the price check
            // rejects only a higher cost, a later sku at the same price replaces the earlier one.
            int bestPriceSoFar = int.MaxValue;
            foreach (string skuId in skus)
            {
                Sku skuUnderConsideration = Catalog.GetSku(skuId);

                if (skuUnderConsideration == null)
                {
                    ChannelLogger.LogError("SCHEDULED_EVENTS", string.Format("Unable to get sku with id '{0}' from catalog for event point purchase", skuId));
                    continue;
                }

                if (SkuGrantsEnoughPointsForFewerGems(skuUnderConsideration, pointsToNextThreshold, bestPriceSoFar))
                {
                    bestSku = skuUnderConsideration;
                    bestPriceSoFar = skuUnderConsideration.Cost;
                }
            }

            if (bestSku == null)
            {
                ChannelLogger.LogWarning("SCHEDULED_EVENTS", string.Format("Unable to find sku to buy remaining {0} event points", pointsToNextThreshold));
            }

            return bestSku;
        }

        /// <summary>
        /// A sku qualifies only if it is priced in gems, costs no more than priceToBeat, and a
        /// single eventPoints item grants at least pointsNeeded.
        /// </summary>
        private bool SkuGrantsEnoughPointsForFewerGems(Sku sku, int pointsNeeded, int priceToBeat)
        {
            if (sku.Currency != "gems" || 
                sku.Cost > priceToBeat)
            {
                return false;
            }

            for (int i = 0; i < sku.FulfillmentItems.Count; i++)
            {
                FulfillmentItem fulfillmentItem = sku.FulfillmentItems[i];
                if (fulfillmentItem.FulfillmentType == "eventPoints" && 
                    fulfillmentItem.Quantity >= pointsNeeded)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Reads the group name from GATS, with an empty name as the default. TryGetValue leaves
        /// skus null when no group has that name, and skus also stays null when the configuration
        /// has no point groups.
        /// </summary>
        private List<List<string>> GetSkuThresholdsPerGatsAndConfig()
        {
            string skuGroupName = GatsClient.GetStringProperty(SKU_POINTS_GROUP_NAME_GATS_KEY, string.Empty);
            ChannelLogger.LogDebug("SCHEDULED_EVENTS", string.Format("Looking up event point sku group '{0}'", skuGroupName));
            List<List<string>> skus = null;
            if (EventsConfigurationDataService.GetEventsConfiguration().EventPointSkuGroups != null)
            {
                EventsConfigurationDataService.GetEventsConfiguration().EventPointSkuGroups.TryGetValue(skuGroupName, out skus);
            }
            return skus;
        }
    }
}
