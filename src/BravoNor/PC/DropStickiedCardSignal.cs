/*
 * Parameterless signal that PCBinder binds as a singleton shared across contexts.
 */
using strange.extensions.signal.impl;

namespace BravoNor.PC
{
    public class DropStickiedCardSignal : Signal { }
}
