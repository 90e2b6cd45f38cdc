/*
 * A StrangeIoC signal that carries one CopernicusFunnelEvent to each listener per dispatch.
 */
using strange.extensions.signal.impl;

namespace BravoNor.CopernicusEvents
{
    public class SendCopernicusFunnelEventSignal : Signal<CopernicusFunnelEvent>
    {
    }
}
