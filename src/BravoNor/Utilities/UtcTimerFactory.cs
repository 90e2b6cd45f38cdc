/*
 * TimerFactory implementation whose GetTimer returns a new Timer on every call.
 */
using LanroNix.Utilities;
// ReSharper disable InconsistentNaming

namespace BravoNor.Utilities
{
    public class UtcTimerFactory: TimerFactory
    {
        public LanroNix.Utilities.ITimer GetTimer()
        {
            return new Timer();
        }
    }
}
