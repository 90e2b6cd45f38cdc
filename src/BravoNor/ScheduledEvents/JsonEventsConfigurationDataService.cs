/*
 * Loads the events configuration on first request and returns the same object afterwards. A
 * missing JSON asset is turned into a general exception that names the expected path.
 */
using BravoNor.Game;

namespace BravoNor.ScheduledEvents
{
    public class JsonEventsConfigurationDataService : EventsConfigurationDataService
    {
        public const string EVENTS_CONFIG_ASSET_PATH = "DataAssets/EventsConfig/";
        public const string EVENTS_CONFIG_ASSET_NAME = "EventsConfig";

        /// <summary>
        /// Stays null until the first successful load. A failed load leaves it null, so the next
        /// call tries again.
        /// </summary>
        private EventsConfiguration LoadedEventsConfiguration = null;

        [Inject]
        public JsonEventsConfigurationDataReaderService JsonEventsConfigurationDataReaderService { private get; set; }

        public EventsConfiguration GetEventsConfiguration()
        {
            if (LoadedEventsConfiguration == null)
            {
                try
                {
                    LoadedEventsConfiguration = JsonEventsConfigurationDataReaderService.GetData(EVENTS_CONFIG_ASSET_NAME);
                }
                catch (MissingJsonException)
                {
                    // The path in the message is the folder constant plus the asset name.
                    throw new System.Exception("Can't load EventsConfiguration at DataAssets/EventsConfig/EventsConfig");
                }
            }

            return LoadedEventsConfiguration;
        }
    }
}
