/*
 * Parameterless signal; dispatching it passes no data to its listeners.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Inventory
{
    public class UnopenedPackCountChangedSignal : Signal
    {
    }
}
