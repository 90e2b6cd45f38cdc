/*
 * Builds and sends a UI behavior event for each action in the ad overview flow. Each event carries
 * the action, the entry source, the last requested ad placement and the whole seconds engaged,
 * read from the injected stopwatch. Calling ResetTimeEngaged when the flow starts makes later
 * reports measure time from that point.
 */
using BravoNor.Supersonic;
using BravoNor.Utilities;

namespace BravoNor.CopernicusEvents
{
    /// <summary>
    /// Reports actions in the ad overview flow with the time engaged since the last reset.
    /// </summary>
    public class Ea2UIBehaviorEventReporter : IEa2UIBehaviorEventReporter
    {
        [Inject]
        public ReportUIBehaviorTelemetrySignal ReportUIBehaviorTelemetrySignal
        {
            private get;
            set;
        }
        [Inject]
        public UIBehaviorEntrySourceDecider UIBehaviorEntrySourceDecider
        {
            private get;
            set;
        }
        [Inject]
        public ISupersonicClient SupersonicClient
        {
            private get;
            set;
        }
        [Inject]
        public Stopwatch Stopwatch { private get; set; }
        /// <summary>
        /// Seconds since the last ResetTimeEngaged.
        /// </summary>
        public float TimeEngagedInAdOverviewFlow => Stopwatch.GetElapsedTime();

        public void ResetTimeEngaged()
        {
            Stopwatch.SnapshotTime();
        }

        public void ReportEvent(string actionString)
        {
            // The int cast drops the fraction of the engaged time, so 4.9 seconds is reported as
            // 4.
            var uiBehaviorEvent = new CopernicusUIBehaviorEvent
            {
                Type = UIBehaviorType.Ea2,
                EntrySource = UIBehaviorEntrySourceDecider.GetEntrySource(),
                Subtype = actionString,
                Subtype2 = SupersonicClient.GetLastRequestedPlacementName(),
                TimeEngaged = (int)TimeEngagedInAdOverviewFlow
            };

            // The reporter keeps no copy of the event; it only dispatches it on the signal.
            ReportUIBehaviorTelemetrySignal.Dispatch(uiBehaviorEvent);
        }
    }
}
