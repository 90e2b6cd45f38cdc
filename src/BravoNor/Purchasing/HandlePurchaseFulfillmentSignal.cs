/*
 * Typed signal passing a purchase receipt and a parameterless Action callback.
 */
namespace BravoNor.Purchasing
{
    public class HandlePurchaseFulfillmentSignal : strange.extensions.signal.impl.Signal<PurchaseReceipt, System.Action> {}
}
