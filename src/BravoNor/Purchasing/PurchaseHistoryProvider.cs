/*
 * Answers purchase history queries from one cached summary that is loaded lazily on first use. On
 * first use the persister loads or creates it, it is migrated, and it is written back only if
 * migration changed it. Per-product queries look the product up by id and fall back to zero or
 * null when it is absent. UpdateLocalHistory replaces the cache with a newly supplied summary
 * after migrating and writing it, then dispatches the updated signal.
 */
using System;
using BravoNor.Engine.Data;
using BravoNor.Engine.Utilities;

namespace BravoNor.Purchasing
{
    public class PurchaseHistoryProvider : PurchaseInfoProvider
    {
        [Inject]
        public PurchaseHistorySummaryPersister PurchaseHistorySummaryPersister { private get; set; }
        [Inject]
        public PurchaseHistoryUpdatedSignal PurchaseHistoryUpdatedSignal { private get; set; }
        [Inject]
        public PurchaseHistorySummaryMigrator PurchaseHistorySummaryMigrator { private get; set; }

        /// <summary>
        /// Null until the first query or update; after that every query reads this instance.
        /// </summary>
        private PurchaseHistorySummary PurchaseHistorySummary;

        private PurchaseHistorySummary GetPurchaseHistorySummary()
        {
            if (PurchaseHistorySummary == null)
            {
                PurchaseHistorySummary = PurchaseHistorySummaryPersister.LoadOrCreate();
                // Writes only when migration reports a change, so an already-migrated summary
                // isn't rewritten on each load.
                if (PurchaseHistorySummaryMigrator.Migrate(PurchaseHistorySummary))
                {
                    PurchaseHistorySummaryPersister.Write(PurchaseHistorySummary);
                }
            }
            return PurchaseHistorySummary;
        }

        public int PurchaseCountForProduct(string productId)
        {
            ProductSummary product = GetSummaryForProduct(productId);
            return product == null ? 0 : product.Qty;
        }

        public DateTime? LastPurchaseDateForProduct(string productId)
        {
            ProductSummary product = GetSummaryForProduct(productId);
            // A Last value below 1 counts as no date; otherwise it is read as Unix seconds.
            return product == null || product.Last < 1 ? null : (DateTime?) DateTimeUtils.UnixTimestampInSecondsToDateTime(product.Last);
        }

        public int TotalGemsSpentOnProduct(string productId)
        {
            ProductSummary product = GetSummaryForProduct(productId);
            var result = 0; // default 0 in case of key missing
            if (product != null && product.Currency != null)
            {
                // Only the "gems" entry is counted; other currencies in the map are ignored.
                product.Currency.TryGetValue("gems", out result);
            }
            return result;
        }

        private ProductSummary GetSummaryForProduct(string productId)
        {
            ProductSummary summary;
            // After migration Products is never null, so this lookup needs no null check. A
            // missing id leaves summary null.
            GetPurchaseHistorySummary().Products.TryGetValue(productId, out summary);
            return summary;
        }

        public int GetTotalPurchasesCount()
        {
            var result = 0;
            // Sums Qty across all products; an empty map gives 0.
            foreach (ProductSummary productSummary in GetPurchaseHistorySummary().Products.Values)
            {
                result += productSummary.Qty;
            }
            return result;
        }

        public DateTime? GetLastCashPurchaseDateTime()
        {
            long lastCashPurchase = GetPurchaseHistorySummary().LastCashPurchase;
            // Only exactly zero yields null; any other value is converted as Unix seconds.
            return lastCashPurchase == 0 ? null : (DateTime?)DateTimeUtils.UnixTimestampInSecondsToDateTime(lastCashPurchase);
        }

        public long GetTotalCashSpendInCents()
        {
            return GetPurchaseHistorySummary().LifetimeCashSpend;
        }

        public virtual void UpdateLocalHistory(PurchaseHistorySummary purchaseHistorySummary)
        {
            // The migration result is ignored here; the summary is written whether or not anything
            // changed.
            PurchaseHistorySummaryMigrator.Migrate(purchaseHistorySummary);
            PurchaseHistorySummaryPersister.Write(purchaseHistorySummary);
            // The cache is swapped before dispatch, so listeners that query on the signal see the
            // new summary.
            PurchaseHistorySummary = purchaseHistorySummary;
            PurchaseHistoryUpdatedSignal.Dispatch();
        }
    }
}
