/*
 * A StrangeIoC signal that carries one CopernicusEcommEvent to each listener per dispatch.
 */
using strange.extensions.signal.impl;

namespace BravoNor.CopernicusEvents
{
    public class SendCopernicusEcommEventSignal : Signal<CopernicusEcommEvent>
    {
    }
}
