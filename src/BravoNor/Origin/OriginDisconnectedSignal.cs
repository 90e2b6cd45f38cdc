/*
 * Parameterless signal that OriginBinder binds as a singleton shared across contexts.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Origin
{
    public class OriginDisconnectedSignal : Signal { }
}
