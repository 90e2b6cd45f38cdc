/*
 * Declares a parameterless Strange signal whose type alone identifies it for binding.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Application
{
    public class ContextRemovedSignal : Signal
    {
    }
}
