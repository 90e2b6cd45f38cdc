/*
 * Keeps the list of purchase receipts that are not yet fulfilled, with calls to register a receipt
 * and to remove one.
 */
using System.Collections.Generic;

namespace BravoNor.Purchasing
{
    public interface UnfulfilledPurchaseTracker
    {
        IList<PurchaseReceipt> GetUnfulfilledPurchaseReceipts();
        void RegisterUnfulfilledPurchaseReceipt( PurchaseReceipt receipt );
        void RemoveUnfulfilledPurchaseReceipt( PurchaseReceipt receipt );
    }
}
