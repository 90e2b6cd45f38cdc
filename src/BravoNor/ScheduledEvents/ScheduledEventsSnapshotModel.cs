/*
 * Stores a game's starting boost count and locked event id, which starts as INVALID_EVENT_ID.
 */
namespace BravoNor.ScheduledEvents
{
    public class ScheduledEventsSnapshotModel
    {
        public int BoostsAvailableWhenGameWasStarted = 0;
        
        public int LockedEventIdForCurrentGame = ScheduledEventsConstants.INVALID_EVENT_ID;
    }
}
