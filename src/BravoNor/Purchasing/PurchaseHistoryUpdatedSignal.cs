/*
 * A signal with no payload; PurchaseHistoryProvider dispatches it after replacing its cached
 * history.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Purchasing
{
    public class PurchaseHistoryUpdatedSignal : Signal
    {
    }
}
