/*
 * Parameterless signal that DraperServiceHolder dispatches each time it forwards a Show call; the
 * binder registers it as a cross-context singleton.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Draper {
    public class DraperAdShownSignal : Signal {

    }
}
