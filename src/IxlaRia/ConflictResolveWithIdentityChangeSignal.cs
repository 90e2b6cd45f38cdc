/*
 * Parameterless signal that IxlaRiaClientDispatcher forwards to ConflictResolveWithIdentityChange.
 */
using strange.extensions.signal.impl;

namespace IxlaRia
{
    public class ConflictResolveWithIdentityChangeSignal : Signal { }
}
