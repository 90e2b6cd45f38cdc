/*
 * Measures elapsed real time: SnapshotTime stores the provider's real time since startup, and
 * GetElapsedTime subtracts that value from the current reading.
 */
using BravoNor.Common;

namespace BravoNor.Utilities
{
    public class Stopwatch
    {
        [Inject] public TimeProvider TimeProvider { private get; set; }

        private float SnapshottedTime;

        public virtual void SnapshotTime()
        {
            SnapshottedTime = TimeProvider.GetRealTimeSinceStartup();
        }

        /// <summary>
        /// Before any snapshot the stored time is 0, so this returns the whole time since startup.
        /// </summary>
        public virtual float GetElapsedTime()
        {
            return TimeProvider.GetRealTimeSinceStartup() - SnapshottedTime;
        }
    }
}
