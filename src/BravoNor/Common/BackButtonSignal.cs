/*
 * Parameterless signal dispatched after each detected Android back-button press.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Common
{
    public class BackButtonSignal : Signal
    {
    }
}
