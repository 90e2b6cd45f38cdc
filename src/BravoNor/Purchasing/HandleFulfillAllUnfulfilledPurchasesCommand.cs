/*
 * Works through the tracker's unfulfilled receipts one at a time. Execute retains the command,
 * copies the receipts into a local queue and starts processing. Each receipt is dispatched through
 * the fulfillment signal with a callback that pulls the next one, so receipts are handled one
 * after another rather than all at once. When the queue is empty the command logs and releases
 * itself. A MultipleSimultaneousPurchaseRequestsException thrown by a dispatch is logged and
 * treated as done, so that receipt does not stall the rest.
 */
using System.Collections.Generic;
using BravoNor.Application;
using BravoNor.Engine;

namespace BravoNor.Purchasing
{
    public class HandleFulfillAllUnfulfilledPurchasesCommand : HeroesCommand
    {
        /// <summary>
        /// AddRange copies the receipts into this list, so RemoveAt below changes only this queue
        /// and not the tracker's collection.
        /// </summary>
        private readonly List<PurchaseReceipt> UnfulfilledReceiptQueue = new List<PurchaseReceipt>();

        [Inject]
        public UnfulfilledPurchaseTracker UnfulfilledPurchaseTracker { private get; set; }

        [Inject]
        public HandlePurchaseFulfillmentSignal HandlePurchaseFulfillmentSignal { private get; set; }

        [Inject]
        public ChannelLogger Logger { private get; set; }

        public override void Execute()
        {
            // Retained because the chain finishes in callbacks after Execute returns; the
            // empty-queue check is the only place that releases it.
            Retain();
            Logger.LogDebug("MTX", "[HandleFulfillAllUnfulfilledPurchasesCommand] Execute");

            var purchaseReceipts = UnfulfilledPurchaseTracker.GetUnfulfilledPurchaseReceipts();
            UnfulfilledReceiptQueue.AddRange(purchaseReceipts);
            
            ProcessUnfulfilledReceiptsQueue();
        }

        private void ProcessUnfulfilledReceiptsQueue()
        {
            PurchaseReceipt nextReceipt = UnfulfilledReceiptQueue.Count > 0 ? UnfulfilledReceiptQueue[0] : null;
            if (nextReceipt == null)
            {
                Logger.LogDebug("MTX", "[HandleFulfillAllUnfulfilledPurchasesCommand] Done.");
                Release();
                return;
            }

            // Removed before dispatching, so a callback that runs during Dispatch already sees the
            // next receipt at index 0.
            UnfulfilledReceiptQueue.RemoveAt(0);
            
            Logger.LogDebug("MTX", "[HandleFulfillAllUnfulfilledPurchasesCommand] Dispatching Signal");
            try
            {
                HandlePurchaseFulfillmentSignal.Dispatch(nextReceipt, HandlePurchaseFulfillmentDone);
            }
            catch (MultipleSimultaneousPurchaseRequestsException ex)
            {
                Logger.LogWarning("MTX", $"Exception while processing: {nextReceipt} : {ex}");
                HandlePurchaseFulfillmentDone();
            }
        }

        private void HandlePurchaseFulfillmentDone()
        {
            Logger.LogDebug("MTX", "[HandleFulfillAllUnfulfilledPurchasesCommand] HandlePurchaseFulfillmentDone");

            ProcessUnfulfilledReceiptsQueue();
        }
    }
}
