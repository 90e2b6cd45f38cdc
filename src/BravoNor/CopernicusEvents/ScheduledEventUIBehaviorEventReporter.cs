/*
 * Dispatches a ScheduledEvent UI behavior telemetry event whose entry source the injected decider
 * chooses at the moment of reporting. Subtype and time engaged are left at their defaults.
 */
namespace BravoNor.CopernicusEvents
{
    public class ScheduledEventUIBehaviorEventReporter : IScheduledEventUIBehaviorEventReporter
    {
        public ScheduledEventUIBehaviorEventReporter() { }
        
        [Inject]
        public UIBehaviorEntrySourceDecider UIBehaviorEntrySourceDecider { private get; set; }
        
        [Inject]
        public ReportUIBehaviorTelemetrySignal ReportUIBehaviorTelemetrySignal { private get; set; }
        
        public void ReportEvent()
        {
            var uiBehaviorEvent = new CopernicusUIBehaviorEvent
            {
                Type = UIBehaviorType.ScheduledEvent,
                EntrySource = UIBehaviorEntrySourceDecider.GetEntrySource()
            };

            ReportUIBehaviorTelemetrySignal.Dispatch(uiBehaviorEvent);
        }
    }
}
