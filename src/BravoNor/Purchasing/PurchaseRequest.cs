/*
 * Mutable data objects passed between the purchase commands. A request carries the sku, an
 * optional expected cost and cards, callbacks, and the results filled in once the purchase
 * finishes. ToString on both classes gives the one-line form the commands write to their logs.
 */
using System;
using System.Collections.Generic;
using BravoNor.CopernicusEvents;
using BravoNor.Engine.Utilities;

namespace BravoNor.Purchasing
{
    public class PurchaseRequest
    {
        public string PlatformSkuId;
        public string EventId;
        public string CostCalculationKey;
        public CopernicusGameCurrencySource GameCurrencyConsumedSource = CopernicusGameCurrencySource.Purchase;
        public string OverrideForGameCurrencyConsumedSubType;

        public Action PreFulfillmentCallback;
        public Action PurchaseRequestCompleteCallback;

        public IDictionary<int, int> Cards;
        /// <summary>
        /// Null means no cost was given; the gem-store check then fills it in from the catalog
        /// price.
        /// </summary>
        public int? ExpectedCost;

        /// <summary>
        /// Stays null until a handler sets it; the commands treat null the same as a failed result.
        /// </summary>
        public PurchaseRequestResults Results;

        public override string ToString()
        {
            var cardsStr = (Cards == null) ? "null" : Cards.ToDebugString();
            return $"PurchaseRequest:(PlatformSkuId: {PlatformSkuId}, EventId: {EventId}, ExpectedCost: {ExpectedCost}, CostCalculationKey: {CostCalculationKey}, Cards: {cardsStr}, GameCurrencyConsumedSource: {GameCurrencyConsumedSource}, OverrideForGameCurrencyConsumedSubType: {OverrideForGameCurrencyConsumedSubType}, Results: {Results})";
        }
    }

    public class PurchaseRequestResults
    {
        public PurchaseRequestResult PurchaseRequestResult;
        public string SkuId;

        public override string ToString()
        {
            return $"PurchaseRequestResults:(PurchaseRequestResult: {PurchaseRequestResult}, SkuId: {SkuId})";
        }
    }
}
