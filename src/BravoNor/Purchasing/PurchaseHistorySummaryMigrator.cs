/*
 * Converts a purchase history summary in place from a per-product count map to per-product summary
 * records, and reports whether it touched the summary.
 */
using BravoNor.Engine.Data;
using System.Collections.Generic;

namespace BravoNor.Purchasing
{
    public class PurchaseHistorySummaryMigrator
    {
        // Returns true if changes were made.
        public virtual bool Migrate(PurchaseHistorySummary purchaseHistorySummary)
        {
            // Already migrated means no count map and a product map present. Every other
            // combination, even both null, goes through MigrateToV2 and reports a change.
            if (purchaseHistorySummary.ProductPurchaseCounts == null && purchaseHistorySummary.Products != null)
            {
                return false;
            }

            MigrateToV2(purchaseHistorySummary);
            return true;
        }

        private void MigrateToV2(PurchaseHistorySummary purchaseHistorySummary)
        {
            // If it's already filled in don't override.
            if (purchaseHistorySummary.Products != null && purchaseHistorySummary.Products.Count > 0)
            {
                // Old counts are dropped rather than merged when products already exist.
                purchaseHistorySummary.ProductPurchaseCounts = null;
                return;
            }
            
            Dictionary<string, ProductSummary> productSummaries = new Dictionary<string, ProductSummary>();
            // Assigned before the null check, so Products ends up non-null on every path.
            purchaseHistorySummary.Products = productSummaries;

            if (purchaseHistorySummary.ProductPurchaseCounts == null)
            {
                return;
            }

            foreach (KeyValuePair<string, int> entry in purchaseHistorySummary.ProductPurchaseCounts)
            {
                // Only the quantity carries over. For example, counts {a: 3} become Products {a:
                // Qty 3} with other fields left unset.
                productSummaries.Add(entry.Key, new ProductSummary {Qty = entry.Value});
            }

            purchaseHistorySummary.ProductPurchaseCounts = null;
        }
    }
}
