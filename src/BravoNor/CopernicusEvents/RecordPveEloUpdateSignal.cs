/*
 * A StrangeIoC signal that passes one EloChangePayload to each listener per dispatch.
 */
using strange.extensions.signal.impl;

namespace BravoNor.CopernicusEvents
{
    public class RecordPveEloUpdateSignal : Signal<EloChangePayload>
    {
    }
}
