/*
 * Copies multiplier data into the boost multiplier view: first the match count with the multiplier
 * value, then the availability that picks the badge material.
 */
using BravoNor.UI;

namespace BravoNor.ScheduledEvents
{
    public class ScheduledEventsBoostMultiplierAdapter : ViewDataAdapter<ScheduledEventsBoostMultiplierView, ScheduledEventsBoostMultiplierData>
    {
        public void Apply(ScheduledEventsBoostMultiplierView view, ref ScheduledEventsBoostMultiplierData data)
        {
            view.SetMultiplierCount(data.NumEventMatches, data.EventMultiplier);
            view.SetMultiplierAvailability(data.MultiplierIsAvailable);
        }
    }
}
