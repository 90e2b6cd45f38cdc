/*
 * Sends the injected purchase request to the real handler service and, when the service calls
 * back, republishes the request on the purchase-completed signal. The command is retained across
 * that asynchronous call and released right after the completion signal has been dispatched.
 */
using BravoNor.Application;
using BravoNor.Engine;
using BravoNor.Store;

namespace BravoNor.Purchasing
{
    public class InitiatePurchaseCommand : HeroesCommand
    {
        [Inject]
        public PurchaseRequest PurchaseRequest { private get; set; }

        [Inject(StoreBinder.PurchaseFlow.Real)]
        public PurchaseRequestHandlerService PurchaseRequestHandlerService { private get; set; }

        [Inject]
        public PurchaseRequestCompletedSignal PurchaseRequestCompletedSignal { private get; set; }

        [Inject]
        public ChannelLogger ChannelLogger { private get; set; }

        public override void Execute()
        {
            ChannelLogger.LogDebug("MTX", "[InitiatePurchaseCommand] Execute");

            Retain();

            PurchaseRequestHandlerService.RequestPurchase(PurchaseRequest, HandleRequestCompleted);
        }

        private void HandleRequestCompleted(PurchaseRequest purchaseRequest)
        {
            ChannelLogger.LogDebug("MTX", $"[InitiatePurchaseCommand] HandleRequestCompleted purchaseRequest: {purchaseRequest}");

            PurchaseRequestCompletedSignal.Dispatch(purchaseRequest);
            Release();
        }
    }
}
