/*
 * Declares the signal and its payload, which names the last event in start-time order to mark.
 */
using strange.extensions.signal.impl;

namespace BravoNor.ScheduledEvents
{
    public class MarkOldEventsAsStartedAndDoneParams
    {
        public int LastEventToMark;
    }

    public class MarkOldEventsAsStartedAndDoneSignal : Signal<MarkOldEventsAsStartedAndDoneParams>
    {
    }
}
