/*
 * Approves the first pending cheat deferred purchase: that receipt is taken out of the context's
 * list and handed to the unfulfilled purchase tracker. With no deferred receipts it does nothing.
 */
using System.Collections.Generic;
using BravoNor.Application;

namespace BravoNor.Purchasing {
    public class CheatApproveNextDeferredPurchaseCommand : HeroesCommand {
        [Inject]
        public CheatPurchaseFlowContext CheatPurchaseFlowContext { private get; set; }
        [Inject]
        public UnfulfilledPurchaseTracker UnfulfilledPurchaseTracker { private get; set; }

        public override void Execute() {
            List<PurchaseReceipt> deferredPurchaseReceipts = CheatPurchaseFlowContext.GetDeferredPurchaseReceipts();
            if (deferredPurchaseReceipts.Count == 0) {
                return;
            }

            PurchaseReceipt receiptToComplete = deferredPurchaseReceipts[0];
            CheatPurchaseFlowContext.RemoveDeferredPurchaseReceipt(receiptToComplete);
            UnfulfilledPurchaseTracker.RegisterUnfulfilledPurchaseReceipt(receiptToComplete);
        }
    }
}
