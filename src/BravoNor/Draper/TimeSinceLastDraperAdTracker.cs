/*
 * Records the unscaled time at which a Draper ad was last shown and reports the whole minutes
 * since then. A session-start signal clears the record. Until an ad is shown, the count is
 * Int32.MaxValue, which is larger than any threshold it is compared with.
 */
namespace BravoNor.Draper
{
    using System;
    using TimeProvider = BravoNor.Common.TimeProvider;
    using Common;
    using CopernicusEvents;
    using strange.extensions.injector.api;

    public class TimeSinceLastDraperAdTracker : ITimeSinceLastDraperAdTracker
    {
        const Single SECONDS_PER_MINUTE = 60.0f;
        /// <summary>
        /// Holds null both before the first ad and after each session start; holds an unscaled time
        /// in seconds once an ad is shown.
        /// </summary>
        Single? TimeOfLastAdShown;

        [Inject]
        public SendCopernicusSessionStartEventSignal SessionStartSignal { private get; set; }

        [Inject]
        public DraperAdShownSignal DraperAdShownSignal { private get; set; }

        [Inject]
        public TimeProvider TimeProvider { private get; set; }

        public Int32 MinutesSinceLastAdShown
        {
            get
            {
                if (TimeOfLastAdShown.HasValue == false)
                {
                    return Int32.MaxValue;
                }
                // Seconds are divided by 60 and truncated, so an ad shown 150 seconds ago reports
                // 2 minutes.
                return (Int32)((TimeProvider.GetUnscaledTime() - TimeOfLastAdShown.Value) / SECONDS_PER_MINUTE);
            }
        }

        [PostConstruct]
        public void OnPostConstruct()
        {
            // The lambda discards the signal's argument. The listeners are attached only after
            // injection, so signals dispatched before then are missed.
            SessionStartSignal.AddListener(_ => OnSessionStart());
            DraperAdShownSignal.AddListener(OnDraperAdShown);
        }

        void OnSessionStart()
        {
            TimeOfLastAdShown = null;
        }

        void OnDraperAdShown()
        {
            TimeOfLastAdShown = TimeProvider.GetUnscaledTime();
        }
    }
}
