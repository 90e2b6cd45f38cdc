/*
 * Its payload signal is injected into ShowPersonaNameSelectorCommand and dispatched once a name is
 * set.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Social
{
    public class ShowPersonaNameSelectorSignal : Signal<Signal>
    {}
}
