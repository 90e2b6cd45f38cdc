/*
 * A StrangeIoC signal that passes three int arguments, in order, to each listener.
 */
using strange.extensions.signal.impl;

namespace BravoNor.CopernicusEvents
{
    public class RecordCardRewardChoiceSelectionSignal : Signal<int, int, int>
    {
    }
}
