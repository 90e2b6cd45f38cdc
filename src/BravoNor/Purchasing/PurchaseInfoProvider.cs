/*
 * Purchase history queries: per-product counts, last purchase date and gems spent, plus total
 * count, last cash purchase and cash spend in cents. The nullable dates allow a product that was
 * never bought.
 */
using System;

namespace BravoNor.Purchasing
{
    public interface PurchaseInfoProvider
    {
        int PurchaseCountForProduct( string productId );
        DateTime? LastPurchaseDateForProduct( string productId );
        int TotalGemsSpentOnProduct( string productId );
        int GetTotalPurchasesCount();
        DateTime? GetLastCashPurchaseDateTime();
        long GetTotalCashSpendInCents();
    }
}
