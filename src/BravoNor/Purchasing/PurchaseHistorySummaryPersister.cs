/*
 * Supplies the file name under which the identity-based persister base stores the purchase history
 * summary.
 */
using BravoNor.Engine.Data;
using BravoNor.Identity;

namespace BravoNor.Purchasing
{
    public class PurchaseHistorySummaryPersister : AbstractIdentityBasedPersister<PurchaseHistorySummary>
    {
        protected override string GetFileName()
        {
            return "PurchaseHistorySummary";
        }
    }
}
