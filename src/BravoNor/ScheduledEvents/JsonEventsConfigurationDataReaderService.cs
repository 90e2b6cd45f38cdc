/*
 * Reads the events configuration as JSON by pointing the generic JSON data service at the
 * events-config asset folder.
 */
using BravoNor.Game;

namespace BravoNor.ScheduledEvents
{
    public class JsonEventsConfigurationDataReaderService : JsonDataService<EventsConfiguration>
    {
        protected override string GetRelativePath()
        {
            return JsonEventsConfigurationDataService.EVENTS_CONFIG_ASSET_PATH;
        }
    }
}
