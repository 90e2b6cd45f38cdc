/*
 * A signal that carries one PurchaseReceipt to its listeners.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Purchasing
{
    public class PurchaseMadeSignal : Signal<PurchaseReceipt>
    {
    }
}
