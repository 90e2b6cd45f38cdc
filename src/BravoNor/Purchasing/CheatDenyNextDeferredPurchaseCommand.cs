/*
 * Denies the first pending cheat deferred purchase by removing its receipt from the context's list
 * without passing it to any tracker. An empty list makes this a no-op.
 */
using System.Collections.Generic;
using BravoNor.Application;

namespace BravoNor.Purchasing {
    public class CheatDenyNextDeferredPurchaseCommand : HeroesCommand {
        [Inject]
        public CheatPurchaseFlowContext CheatPurchaseFlowContext { private get; set; }
        
        public override void Execute() {
            List<PurchaseReceipt> deferredPurchaseReceipts = CheatPurchaseFlowContext.GetDeferredPurchaseReceipts();
            if (deferredPurchaseReceipts.Count == 0) {
                return;
            }

            PurchaseReceipt receiptToComplete = deferredPurchaseReceipts[0];
            CheatPurchaseFlowContext.RemoveDeferredPurchaseReceipt(receiptToComplete);
        }
    }
}
