/*
 * Strange IoC mediator with no behaviour of its own.
 */
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace BravoNor.Utilities
{
    public class DebugMenuMediator : Mediator
    {
    }
}
