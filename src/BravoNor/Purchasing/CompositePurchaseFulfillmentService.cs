/*
 * Routes cash and gem fulfilment requests to the real services, but lets the cheat purchase
 * context cut them short with a failure result. When cheats apply and the configured fulfilment
 * outcome is not Success, onCompletion receives that outcome at once and the real service is not
 * called. A Success outcome falls through to the real request.
 */
using System;
using BravoNor.Cheats;
using BravoNor.Engine.Dtos;

namespace BravoNor.Purchasing {
    public class CompositePurchaseFulfillmentService : PurchaseFulfillmentService, PurchaseWithCashFulfillmentService, PurchaseWithGemsFulfillmentService {
        [Inject]
        public PurchaseWithCashFulfillmentService PurchaseWithCashFulfillmentService { private get; set; }

        [Inject]
        public PurchaseWithGemsFulfillmentService PurchaseWithGemsFulfillmentService { private get; set; }

        [Inject]
        public DebugConfig DebugConfig { private get; set; }

        [Inject]
        public CheatPurchaseFlowContext CheatPurchaseFlowContext { private get; set; }

        public void RequestPurchaseWithCashFulfillment(PurchaseReceipt receipt,
                                                       Action<PurchaseFulfillmentServiceResults> onCompletion) {
            // Cash purchases honour the cheat outcome under either debug flag, so
            // AlwaysUseCheatsPurchaseFlowForCashPurchases alone is enough.
            if (DebugConfig.UseCheatsPurchaseFlow || DebugConfig.AlwaysUseCheatsPurchaseFlowForCashPurchases) {
                if(CheatPurchaseFlowContext.GetPurchaseFulfillmentServiceResults() !=
                   PurchaseFulfillmentServiceResults.Success) {
                    onCompletion(CheatPurchaseFlowContext.GetPurchaseFulfillmentServiceResults());
                    return;
                }
            }
            PurchaseWithCashFulfillmentService.RequestPurchaseWithCashFulfillment(receipt, onCompletion);
        }

        public void RequestPurchaseWithGemFulfillment(CommitGemsPurchaseRequestDto requestDto,
                                                      Action<PurchaseFulfillmentServiceResults> onCompletion) {
            // Gem purchases check only UseCheatsPurchaseFlow; the cash-only flag has no effect
            // here.
            if (DebugConfig.UseCheatsPurchaseFlow
                && CheatPurchaseFlowContext.GetPurchaseFulfillmentServiceResults() != PurchaseFulfillmentServiceResults.Success) {
                onCompletion(CheatPurchaseFlowContext.GetPurchaseFulfillmentServiceResults());
                return;
            }

            PurchaseWithGemsFulfillmentService.RequestPurchaseWithGemFulfillment(requestDto, onCompletion);
        }
    }
}
