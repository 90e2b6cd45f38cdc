/*
 * Logs the receipt and its fulfillment flag on the ORIGIN channel and does nothing else: no
 * platform call is made and the command does not retain itself.
 */
using BravoNor.Application;
using BravoNor.Engine;

namespace BravoNor.Purchasing
{
    public class OriginFinalizeFulfilledPurchaseCommand : HeroesCommand
    {
        [Inject] public PurchaseReceipt PurchaseReceipt { get; set; }

        [Inject] public bool WasPurchaseActuallyFulfilled { get; set; }

        [Inject] public ChannelLogger ChannelLogger { get; set; }


        public override void Execute()
        {
            ChannelLogger.LogDebug("ORIGIN", $"MTX - Finalizing: Successful? {WasPurchaseActuallyFulfilled} - {PurchaseReceipt}");
        }
    }
}
