/*
 * Supplies the current scheduled events configuration through one getter.
 */
namespace BravoNor.ScheduledEvents
{
    public interface EventsConfigurationDataService
    {
        EventsConfiguration GetEventsConfiguration();
    }
}
