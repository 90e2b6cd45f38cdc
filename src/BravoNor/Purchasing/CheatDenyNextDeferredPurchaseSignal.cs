/*
 * Parameterless signal named for denying the next deferred cheat purchase.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Purchasing {
    public class CheatDenyNextDeferredPurchaseSignal : Signal {
    }
}
