/*
 * A signal that carries one PurchaseHistorySummary to its listeners.
 */
using BravoNor.Engine.Data;
using strange.extensions.signal.impl;

namespace BravoNor.Purchasing
{
    public class PurchaseHistoryResultsReceivedSignal : Signal<PurchaseHistorySummary>
    {
    }
}
