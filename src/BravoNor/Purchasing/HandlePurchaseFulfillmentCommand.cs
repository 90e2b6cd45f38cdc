/*
 * Fulfills one purchase receipt and calls OnCompletion once the outcome is settled. Execute
 * retains the command and sends the receipt to either the cheat or the real handler service,
 * chosen by the debug config flag. On success it dispatches the post-purchase sync and waits for
 * the next player-inventory-modified signal. On failure or missing results it shows a debug
 * message box and waits for it to be dismissed. Both paths end by calling OnCompletion and then
 * Release.
 */
using BravoNor.Application;
using BravoNor.Catalog;
using BravoNor.Common;
using BravoNor.Inventory;
using BravoNor.Cheats;
using BravoNor.Engine;
using BravoNor.Store;

namespace BravoNor.Purchasing
{
    public class HandlePurchaseFulfillmentCommand : HeroesCommand
    {
        [Inject]
        public PurchaseReceipt PurchaseReceipt { private get; set; }

        [Inject]
        public System.Action OnCompletion { private get; set; }

        /// <summary>
        /// Named injections pick the cheat and real implementations of the same service type; only
        /// one is used per run.
        /// </summary>
        [Inject(StoreBinder.PurchaseFlow.Cheat)]
        public PurchaseRequestHandlerService CheatPurchaseRequestHandlerService { private get; set; }

        [Inject(StoreBinder.PurchaseFlow.Real)]
        public PurchaseRequestHandlerService RealPurchaseRequestHandlerService { private get; set; }

        [Inject]
        public CheatPurchaseFlowContext CheatPurchaseFlowContext { private get; set; }

        [Inject]
        public ShowGenericMessageBoxSignal ShowGenericMessageBoxSignal { private get; set; }

        [Inject]
        public ScreenLoader ScreenLoader { private get; set; }

        [Inject]
        public SyncAfterPurchaseSignal SyncAfterPurchaseSignal { private get; set; }

        [Inject]
        public PlayerInventoryModifiedSignal PlayerInventoryModifiedSignal { private get; set; }

        [Inject]
        public DebugConfig DebugConfig { private get; set; }

        [Inject]
        public ChannelLogger Logger { private get; set; }

        public override void Execute()
        {
            Retain();

            Logger.LogDebug("MTX", $"[MTX::HandlePurchaseFulfillmentCommand] Execute (Id: {PurchaseReceipt.TransactionId}, Sku: {PurchaseReceipt.PlatformSku})");

            if(DebugConfig.UseCheatsPurchaseFlow)
            {
                CheatPurchaseFlowContext.ConfigureSku(PurchaseReceipt.PlatformSku);
                // The cheat flow is preset to return Success for this receipt's sku before
                // fulfillment is requested.
                CheatPurchaseFlowContext.ConfigureFlow(CheatPurchaseFlowResult.Success,1f);
                CheatPurchaseRequestHandlerService.RequestFulfillment(PurchaseReceipt, HandlePurchaseRequestResult);
            }
            else
            {
                RealPurchaseRequestHandlerService.RequestFulfillment(PurchaseReceipt, HandlePurchaseRequestResult);
            }
        }

        private void HandlePurchaseRequestResult(PurchaseRequest purchaseRequest)
        {
            // A null Results is handled like any non-Success result and takes the failure branch.
            if (purchaseRequest.Results != null && purchaseRequest.Results.PurchaseRequestResult == PurchaseRequestResult.Success)
            {
                Logger.LogDebug("MTX", "[MTX::HandlePurchaseFulfillmentCommand] Success!");
                // The listener is added before the sync dispatch, so an inventory update raised
                // synchronously inside that dispatch is still caught.
                PlayerInventoryModifiedSignal.AddListener(HandleInventoryUpdated);
                SyncAfterPurchaseSignal.Dispatch(true);
            }
            else
            {
                // For example, a null Results puts "no results" into the message text; otherwise
                // the enum name is shown.
                var resultStr = (purchaseRequest.Results != null) ? purchaseRequest.Results.PurchaseRequestResult.ToString() : "no results";

                var messageBoxParameters = new GenericMessageBoxParameters
                {
                    ShowBackground = false,
                    MessageText = string.Format("$! Purchase Fulfillment FAILED\n\nResult: {0} !$", resultStr),
                    ButtonText = "$! OK! !$",
                    OnButtonTapped = HandleMessageBoxDismissed
                };
                ShowGenericMessageBoxSignal.Dispatch(messageBoxParameters);
            }
        }

        private void HandleInventoryUpdated()
        {
            Logger.LogDebug("MTX", "[MTX::HandlePurchaseFulfillmentCommand] HandleInventoryUpdated");

            // Unsubscribed first so later inventory changes cannot call OnCompletion or Release a
            // second time.
            PlayerInventoryModifiedSignal.RemoveListener(HandleInventoryUpdated);
            OnCompletion();
            Release();
        }

        private void HandleMessageBoxDismissed()
        {
            // Pops the top screen, expected to be the failure message box just shown, before
            // completing.
            ScreenLoader.PopScreen();
            OnCompletion();
            Release();
        }
    }
}
