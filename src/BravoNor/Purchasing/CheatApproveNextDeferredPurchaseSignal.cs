/*
 * Parameterless signal named for approving the next deferred cheat purchase.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Purchasing {
    public class CheatApproveNextDeferredPurchaseSignal : Signal {
    }
}
