/*
 * A StrangeIoC signal that carries one CopernicusSessionStartEvent to each listener per dispatch.
 */
using strange.extensions.signal.impl;

namespace BravoNor.CopernicusEvents
{
    public class SendCopernicusSessionStartEventSignal : Signal<CopernicusSessionStartEvent>
    {
    }
}
