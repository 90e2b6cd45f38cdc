/*
 * Runs one purchase request from start to player feedback and calls OnCompletionAction when
 * finished. Execute retains the command, records the sku on the cheat flow context, subscribes to
 * the purchase-completed signal, and then either opens the cheat flow selector or dispatches the
 * real purchase attempt. On success the completion handler either syncs straight away for
 * gem-priced skus or first shows a localized confirmation box, and both cases wait for the next
 * inventory-modified signal. On failure it shows a message chosen from the result; outside the
 * cheat flow, the results the platform messages itself finish with no box.
 */
using BravoNor.Application;
using BravoNor.Catalog;
using BravoNor.Cheats;
using BravoNor.Common;
using BravoNor.Engine;
using BravoNor.Inventory;
using BravoNor.Utilities;

namespace BravoNor.Purchasing
{
    public class HandlePurchaseRequestCommand : HeroesCommand
    {
        [Inject]
        public PurchaseRequest PurchaseRequest { private get; set; }

        [Inject]
        public System.Action OnCompletionAction { private get; set; }

        [Inject]
        public ShowCheatPurchaseFlowSelectorSignal ShowCheatPurchaseFlowSelectorSignal { private get; set; }

        [Inject]
        public TryPurchaseSignal TryPurchaseSignal { private get; set; }

        [Inject]
        public CheatPurchaseFlowContext CheatPurchaseFlowContext { private get; set; }

        [Inject]
        public ScreenLoader ScreenLoader { private get; set; }

        [Inject]
        public PurchaseRequestCompletedSignal PurchaseRequestCompletedSignal { private get; set; }

        [Inject]
        public ShowGenericMessageBoxSignal ShowGenericMessageBoxSignal { private get; set; }

        [Inject]
        public SyncAfterPurchaseSignal SyncAfterPurchaseSignal { private get; set; }

        [Inject]
        public PlayerInventoryModifiedSignal PlayerInventoryModifiedSignal { private get; set; }

        [Inject]
        public LocalizationMapper LocalizationMapper { private get; set; }

        [Inject]
        public DebugConfig DebugConfig { private get; set; }

        [Inject]
        public ChannelLogger ChannelLogger { private get; set; }

        [Inject]
        public CatalogHolder CatalogHolder { private get; set; }

        public override void Execute()
        {
            ChannelLogger.LogDebug("MTX", $"[HandlePurchaseRequestCommand] Execute use cheat flow: {DebugConfig.UseCheatsPurchaseFlow}");

            Retain();

            CheatPurchaseFlowContext.ConfigureSku(PurchaseRequest.PlatformSkuId);

            // Subscribed before either flow is started, so a completion signalled synchronously
            // during the dispatch is still caught; the handler removes itself on its first call.
            PurchaseRequestCompletedSignal.AddListener(HandlePurchaseRequestCompleted);

            if (DebugConfig.UseCheatsPurchaseFlow)
                ShowCheatPurchaseFlowSelectorSignal.Dispatch(PurchaseRequest.PlatformSkuId);
            else
                TryPurchaseSignal.Dispatch(PurchaseRequest);
        }

        private void HandlePurchaseRequestCompleted(PurchaseRequest purchaseRequest)
        {
            ChannelLogger.LogDebug("MTX", $"[HandlePurchaseRequestCommand] HandlePurchaseRequestCompleted: {purchaseRequest}");

            // Removing the listener first means a second completion signal cannot run this handler
            // again for the same command.
            PurchaseRequestCompletedSignal.RemoveListener(HandlePurchaseRequestCompleted);

            // A missing Results maps to None, which is not Success and so takes the failure
            // branch.
            var result = purchaseRequest.Results != null ? purchaseRequest.Results.PurchaseRequestResult : PurchaseRequestResult.None;

            if (result == PurchaseRequestResult.Success)
            {
                var sku = CatalogHolder.GetCatalog().GetSkuFromPlatformIdentifier(purchaseRequest.PlatformSkuId);
                // A sku not found in the cached catalog (null) is treated like a non-gem sku and
                // gets the confirmation box before the sync.
                if (sku != null && sku.Currency == "gems")
                {
                    HandlePurchaseSuccessful();
                }
                else
                {
                    var messageBoxParameters = new GenericMessageBoxParameters
                    {
                        ShowBackground = false,
                        MessageText = LocalizationMapper.TranslateString("PURCHASE_COMPLETED"),
                        ButtonText = LocalizationMapper.TranslateString("BUTTON_OK"),
                        AutomationId = result.ToString(),
                        OnButtonTapped = HandleSuccessMessageBoxDismissed
                    };
                    ShowGenericMessageBoxSignal.Dispatch(messageBoxParameters);
                }
            }
            else
            {

                // Only in the real flow do delayed-approval and not-messaged platform errors
                // finish at once without a box; with cheats on, every failure is shown.
                if (!DebugConfig.UseCheatsPurchaseFlow && IsFailureResultFromPlatformThatShouldNotBeMessaged(result))
                {
                    ChannelLogger.LogDebug("MTX", "[HandlePurchaseRequestCommand] Platform messaged error-do not message without cheats");
                    OnCompletionAction();
                    Release();
                    return;
                }

                var errorString = GeneratePurchaseFailureMessage(purchaseRequest.PlatformSkuId, result);

                var messageBoxParameters = new GenericMessageBoxParameters
                {
                    ShowBackground = false,
                    MessageText = errorString,
                    ButtonText = LocalizationMapper.TranslateString("BUTTON_OK"),
                    AutomationId = result.ToString(),
                    OnButtonTapped = HandleFailureMessageBoxDismissed
                };
                ShowGenericMessageBoxSignal.Dispatch(messageBoxParameters);
            }
        }

        /// <summary>
        /// Lists the failure results that end the request without an in-game message; every other
        /// result gets one.
        /// </summary>
        private bool IsFailureResultFromPlatformThatShouldNotBeMessaged(PurchaseRequestResult result)
        {
            switch (result)
            {
                case PurchaseRequestResult.PlatformPurchaseDelayedApproval:
                case PurchaseRequestResult.PlatformPurchaseErrorNotMessagedByGame:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// The cheat flow shows the raw sku and result for debugging. Otherwise the result maps to
        /// a localized key: user cancel gives the cancel text, platform or fulfill errors give the
        /// retry text, and anything else, including None, gives the generic failure text.
        /// </summary>
        private string GeneratePurchaseFailureMessage(string sku, PurchaseRequestResult result)
        {
            if (DebugConfig.UseCheatsPurchaseFlow)
            {
                return $"Purchase Request Completed for sku: {sku}\n\nResult: {result}";
            }

            switch (result)
            {
                case PurchaseRequestResult.PlatformPurchaseUserCancel:
                    return LocalizationMapper.TranslateString("PURCHASE_CANCELED");
                case PurchaseRequestResult.PlatformPurchaseError:
                case PurchaseRequestResult.FulfillError:
                    return LocalizationMapper.TranslateString("PURCHASE_ERROR_RETRY");
                default:
                    return LocalizationMapper.TranslateString("PURCHASE_ERROR_FAIL");
            }
        }

        private void HandleSuccessMessageBoxDismissed()
        {
            // Closes the confirmation box by screen name, then starts the same sync path that gem
            // purchases take directly.
            ScreenLoader.PopScreenByName("GenericMessageBox");

            HandlePurchaseSuccessful();
        }

        private void HandlePurchaseSuccessful()
        {
            // The listener goes on before the sync dispatch so a synchronous inventory update is
            // not missed.
            PlayerInventoryModifiedSignal.AddListener(HandleInventoryUpdated);
            SyncAfterPurchaseSignal.Dispatch(true);
        }

        private void HandleInventoryUpdated()
        {
            ChannelLogger.LogDebug("MTX", "[HandlePurchaseRequestCommand] HandleInventoryUpdated");

            // Unsubscribed first so later inventory updates cannot call OnCompletionAction or
            // Release a second time.
            PlayerInventoryModifiedSignal.RemoveListener(HandleInventoryUpdated);
            OnCompletionAction();
            Release();
        }

        private void HandleFailureMessageBoxDismissed()
        {
            // The failure path ends once the box is closed, with no inventory sync.
            ScreenLoader.PopScreenByName("GenericMessageBox");

            OnCompletionAction();
            Release();
        }
    }
}
