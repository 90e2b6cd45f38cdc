/*
 * Decides when a skip tap counts and when the half-second delay after a skip ends. With the grace
 * period off, taps count immediately.
 */
namespace BravoNor.Common
{
    public class NarrativeTapTimings
    {
        private readonly bool UseTapToSkipGracePeriod;

        public const float TAP_TO_SKIP_GRACE_PERIOD_IN_SECONDS = 1.5f;
        public const float DELAY_AFTER_TAP_TO_SKIP_IN_SECONDS = 0.5f;

        public NarrativeTapTimings(bool useTapToSkipGracePeriod)
        {
            UseTapToSkipGracePeriod = useTapToSkipGracePeriod;
        }

        public bool IsPastGracePeriod(float currentTime)
        {
            if (UseTapToSkipGracePeriod)
            {
                // The comparison is strict: exactly 1.5 is not past.
                return currentTime > TAP_TO_SKIP_GRACE_PERIOD_IN_SECONDS;
            }
            return true;
        }

        public bool IsPastSkipDelay(float startTime, float currentTime)
        {
            // E.g. start 2.0 gives true from 2.5 on, inclusive.
            float elapsedTime = startTime + DELAY_AFTER_TAP_TO_SKIP_IN_SECONDS;
            return currentTime >= elapsedTime;
        }
    }
}
