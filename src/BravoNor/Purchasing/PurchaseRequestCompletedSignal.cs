/*
 * A signal that carries one PurchaseRequest to its listeners.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Purchasing
{
    public class PurchaseRequestCompletedSignal : Signal<PurchaseRequest>
    {
    }
}
