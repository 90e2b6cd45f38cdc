/*
 * Hands the purchase history summary injected into this command to the history provider. The
 * provider migrates it, writes it, caches it and then dispatches the updated signal.
 */
using BravoNor.Application;
using BravoNor.Engine.Data;

namespace BravoNor.Purchasing
{
    public class PersistPurchaseHistorySummaryCommand : HeroesCommand
    {
        [Inject]
        public PurchaseHistorySummary PurchaseHistorySummary { private get; set; }
        [Inject]
        public PurchaseHistoryProvider PurchaseHistoryProvider { private get; set; }

        public override void Execute()
        {
            PurchaseHistoryProvider.UpdateLocalHistory(PurchaseHistorySummary);
        }
    }
}
