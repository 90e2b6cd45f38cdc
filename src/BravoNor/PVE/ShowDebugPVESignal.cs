/*
 * A parameterless signal, dispatched by the debug menu's Show PVE Menu entry.
 */
using strange.extensions.signal.impl;

namespace BravoNor.PVE
{
    public class ShowDebugPVESignal : Signal
    {
    }
}
