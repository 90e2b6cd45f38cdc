/*
 * Parameterless signal, bound to InboxShowViewCommand, that asks for the inbox screen.
 */
using strange.extensions.signal.impl;

namespace IxlaRia
{
    public class InboxShowViewSignal : Signal {}
}
