/*
 * Typed signal whose dispatch passes one purchase request to its listeners.
 */
using BravoNor.Common;

namespace BravoNor.Purchasing
{
    public class HandlePurchaseOrPopGemStoreSignal : strange.extensions.signal.impl.Signal<PurchaseRequest>{}
}
