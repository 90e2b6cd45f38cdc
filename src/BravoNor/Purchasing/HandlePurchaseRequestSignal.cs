/*
 * Typed signal passing a purchase request and a parameterless Action callback.
 */
namespace BravoNor.Purchasing
{
    public class HandlePurchaseRequestSignal : strange.extensions.signal.impl.Signal<PurchaseRequest, System.Action> {}
}
