/*
 * Parameterless signal type that adds nothing to the base Signal.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Utilities
{
    public class DebugEntryHasChangedSignal : Signal
    {
    }
}
