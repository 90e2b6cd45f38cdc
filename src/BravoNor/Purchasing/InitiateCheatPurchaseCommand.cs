/*
 * Starts a purchase through the cheat handler service, using the sku last stored in the cheat flow
 * context. When the service calls back, it republishes the finished request on the
 * purchase-completed signal, which the purchase request command listens for to show its result.
 */
using BravoNor.Application;
using BravoNor.Engine;
using BravoNor.Store;

namespace BravoNor.Purchasing
{
    public class InitiateCheatPurchaseCommand : HeroesCommand
    {
        [Inject]
        public CheatPurchaseFlowContext CheatPurchaseFlowContext { private get; set; }

        [Inject(StoreBinder.PurchaseFlow.Cheat)]
        public PurchaseRequestHandlerService PurchaseRequestHandlerService { private get; set; }

        [Inject]
        public PurchaseRequestCompletedSignal PurchaseRequestCompletedSignal { private get; set; }

        [Inject]
        public ChannelLogger ChannelLogger { private get; set; }

        public override void Execute()
        {
            ChannelLogger.LogDebug("MTX", "[InitiateCheatPurchaseCommand] Execute");

            // Only the sku is filled in; cost, cards and event id stay at their defaults on this
            // request.
            var purchaseRequest = new PurchaseRequest {PlatformSkuId = CheatPurchaseFlowContext.GetSku()};
            PurchaseRequestHandlerService.RequestPurchase(purchaseRequest, HandleRequestCompleted);
        }

        private void HandleRequestCompleted(PurchaseRequest purchaseRequest)
        {
            ChannelLogger.LogDebug("MTX", $"[InitiateCheatPurchaseCommand] HandleRequestCompleted purchaseRequest: {purchaseRequest}");

            PurchaseRequestCompletedSignal.Dispatch(purchaseRequest);
        }
    }
}
