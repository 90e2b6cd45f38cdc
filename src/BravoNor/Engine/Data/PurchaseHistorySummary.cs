/*
 * Summarises a player's purchase history: purchase counts per product, summaries per product,
 * lifetime cash spend and the last cash purchase, each with a debug ToString.
 */
using System.Collections.Generic;
using BravoNor.Engine.Utilities;

namespace BravoNor.Engine.Data
{
    public class PurchaseHistorySummary
    {
        public Dictionary<string, int> ProductPurchaseCounts;      // v1 (analytics)
        public Dictionary<string, ProductSummary> Products;        // v2 (store)

        public long LifetimeCashSpend;  // v2 (analytics)
        public long LastCashPurchase;   // v2 (analytics)

        public override string ToString()
        {
            // Null maps stay null here, and string interpolation prints null as nothing, so a
            // missing map shows as an empty value after its label.
            var productPurchaseCounts = ProductPurchaseCounts == null ? null : DictionaryUtilities.DictionaryToString(ProductPurchaseCounts);
            var products = Products == null ? null : DictionaryUtilities.DictionaryToString(Products);
            return $"ProductPurchaseCounts(v1): {productPurchaseCounts}, Products(v2): {products}, LifetimeCashSpend: {LifetimeCashSpend}, LastCashPurchase: {LastCashPurchase}";
        }
    }

    public class ProductSummary
    {
        // v1 is Qty and Last, v2 is Currency
        public int Qty;
        public long Last;

        public Dictionary<string, int> Currency;

        public override string ToString()
        {
            // Here a null currency map prints as "<null>", unlike PurchaseHistorySummary, which
            // prints nothing.
            var currency = Currency == null ? "<null>" : DictionaryUtilities.ToDebugString(Currency);
            return $"Qty: {Qty}, Last: {Last}, Currency: {currency}";
        }
    }
}
