/*
 * Holds a serializable event boost: match count, multiplier, and whether the multiplier is
 * available.
 */
using System;

namespace BravoNor.ScheduledEvents
{
    [Serializable]
    public struct ScheduledEventsBoostMultiplierData
    {
        public int NumEventMatches;
        public float EventMultiplier;
        public bool MultiplierIsAvailable;
    }
}
