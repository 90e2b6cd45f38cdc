/*
 * Parameterless signal that IxlaRiaClientDispatcher forwards to
 * ConflictResolveWithoutIdentityChange.
 */
using strange.extensions.signal.impl;

namespace IxlaRia
{
    public class ConflictResolveWithoutIdentityChangeSignal: Signal
    {
    
    }
}
