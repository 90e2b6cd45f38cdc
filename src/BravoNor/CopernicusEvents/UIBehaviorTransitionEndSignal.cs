/*
 * A StrangeIoC signal that passes a tracker screen value and a string to each listener.
 */
using strange.extensions.signal.impl;

namespace BravoNor.CopernicusEvents
{
    public class UIBehaviorTransitionEndSignal : Signal<UIBehaviorTransitionTrackerScreen, string>
    {
    }
}
