/*
 * Captures the running scheduled event's id into the snapshot model, or -1 when no event is live.
 * It then lets the boost provider charge boosts and records the resulting boost count, so later
 * code can read both values as they stood at this moment rather than recomputing them.
 */
using BravoNor.ScheduledEvents;
using strange.extensions.command.impl;

namespace BravoNor.ScheduledEvents
{
    public class SnapshotScheduledEventIdForThisGameCommand : Command
    {
        [Inject]
        public ScheduledEventsUtility ScheduledEventsUtility { private get; set; }

        [Inject]
        public ScheduledEventsSnapshotModel ScheduledEventsSnapshotModel { private get; set; }

        [Inject]
        public ScheduledEventBoostProvider ScheduledEventBoostProvider { private get; set; }

        public override void Execute()
        {
            var eventConfiguration = ScheduledEventsUtility.GetEventConfigurationForCurrentUtcTime();
            ScheduledEventsSnapshotModel.LockedEventIdForCurrentGame = eventConfiguration != null ? eventConfiguration.EventId : -1;
            // Charging comes before the count is read, so the stored count includes any boosts
            // granted by this call.
            ScheduledEventBoostProvider.ChargeBoostsIfAppropriate();
            ScheduledEventsSnapshotModel.BoostsAvailableWhenGameWasStarted = ScheduledEventBoostProvider.CurrentBoostCount;
        }
    }
}
