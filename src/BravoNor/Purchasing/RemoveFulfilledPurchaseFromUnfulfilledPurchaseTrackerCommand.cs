/*
 * Removes the injected receipt from the unfulfilled purchase tracker and logs on the INV channel,
 * all synchronously. Removal does not depend on the fulfillment flag, so the receipt leaves
 * tracking on both outcomes.
 */
using BravoNor.Application;
using BravoNor.Engine;

namespace BravoNor.Purchasing
{
    public class RemoveFulfilledPurchaseFromUnfulfilledPurchaseTrackerCommand : HeroesCommand
    {
        [Inject]
        public PurchaseReceipt PurchaseReceipt { private get; set; }

        [Inject]
        public bool WasPurchaseActuallyFulfilled { private get; set; }

        [Inject]
        public UnfulfilledPurchaseTracker UnfulfilledPurchaseTracker { private get; set; }

        [Inject]
        public ChannelLogger ChannelLogger { private get; set; }

        public override void Execute()
        {
            ChannelLogger.LogDebug("INV", "[RemoveFulfilledPurchaseFromUnfulfilledPurchaseTrackerCommand] Execute");
            UnfulfilledPurchaseTracker.RemoveUnfulfilledPurchaseReceipt(PurchaseReceipt);
        }
    }
}
