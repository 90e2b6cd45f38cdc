/*
 * Typed signal whose dispatch passes a purchase receipt and a bool.
 */
namespace BravoNor.Purchasing
{
    public class FinalizeFulfilledPurchaseSignal : strange.extensions.signal.impl.Signal<PurchaseReceipt, bool> {}
}
