/*
 * A StrangeIoC signal that carries one CraftingEvent to each listener per dispatch.
 */
using strange.extensions.signal.impl;

namespace BravoNor.CopernicusEvents
{
    public class SendCopernicusCraftingEventSignal : Signal<CraftingEvent>
    {
    }
}
