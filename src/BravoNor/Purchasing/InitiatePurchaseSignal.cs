/*
 * Typed signal whose dispatch passes a single purchase request argument.
 */
namespace BravoNor.Purchasing
{
    public class InitiatePurchaseSignal : strange.extensions.signal.impl.Signal<PurchaseRequest> { }
}
