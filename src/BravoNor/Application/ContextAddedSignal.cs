/*
 * Declares a parameterless Strange signal, distinguished only by its type.
 */
using strange.extensions.context.api;
using strange.extensions.signal.impl;

namespace BravoNor.Application
{
    public class ContextAddedSignal : Signal
    {
    }
}
