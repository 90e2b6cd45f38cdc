/*
 * Logs the injected purchase request, then invokes its completion callback if one is set, so a
 * request with a null callback only gets logged. It runs synchronously and does not retain itself.
 */
using strange.extensions.command.impl;
using BravoNor.Engine;

namespace BravoNor.Purchasing
{
    public class FinalizePurchaseRequestCommand : Command
    {
        [Inject]
        public PurchaseRequest PurchaseRequest { private get; set; }

        [Inject]
        public ChannelLogger ChannelLogger { private get; set; }

        public override void Execute()
        {
            ChannelLogger.LogDebug("MTX", $"[FinalizePurchaseRequestCommand] PurchaseRequest: {PurchaseRequest}");
            
            if (PurchaseRequest.PurchaseRequestCompleteCallback != null)
                PurchaseRequest.PurchaseRequestCompleteCallback();
        }
    }
}
