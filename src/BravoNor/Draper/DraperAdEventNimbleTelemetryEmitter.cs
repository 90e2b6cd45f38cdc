/*
 * Logs every ad event verbosely, then forwards selected event types as a custom telemetry event.
 * Sending is gated by a boolean property read from GatsClient. Each sent event carries six typed
 * key/value pairs: identity, placement, ad id, event type, network status and elapsed time. Types
 * outside the switch list are only logged.
 */
using System.Collections.Generic;
using PopCap.DraperClient.DraperBase;
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.Engine;
using BravoNor.Identity;

namespace BravoNor.Draper
{
    public class DraperAdEventNimbleTelemetryEmitter
    {
        private const string GATS_ENABLED_KEY = "enableDraperTelemetry";
        private const string EVENT_TYPE = "3611";
        private const string EVENT_NAME = "Draper";

        [Inject]
        public ChannelLogger ChannelLogger { private get; set; }
        [Inject]
        public IdentityProvider IdentityProvider { private get; set; }
        [Inject]
        public NimbleTelemetry NimbleTelemetry { private get; set; }
        [Inject]
        public NimbleNetwork NimbleNetwork { private get; set; }
        [Inject]
        public GatsClientInterface GatsClient { private get; set; }

        public void HandleAdEvent(DraperAdEvent adEvent)
        {
            ChannelLogger.LogVerbose("DRAPER", string.Format("DraperAdEvent type:{0}, placement:{1}, adId:{2}, timeSinceRequested:{3}",
                adEvent.EventType, adEvent.Placement, adEvent.AdId, adEvent.TimeSinceRequested));

            // The property is read with true as its default, and a false value stops everything
            // after the log line.
            if (!GatsClient.GetBooleanProperty(GATS_ENABLED_KEY, defaultValue: true))
            {
                return;
            }

            // Event types not listed here fall out of the switch and send nothing.
            switch (adEvent.EventType)
            {
                case DraperAdEventType.AVAILABLE:
                case DraperAdEventType.LOAD_FAILED:
                case DraperAdEventType.NOT_AVAILABLE:
                case DraperAdEventType.SHOWN:
                case DraperAdEventType.SHOW_FAILED:
                case DraperAdEventType.DISMISSED:
                case DraperAdEventType.CLICKED:
                    SendCustomNimbleEvent(adEvent);
                    break;
            }
        }

        private void SendCustomNimbleEvent(DraperAdEvent adEvent)
        {
            // Key type codes are passed as they stand. String values go through EmptyIfNull. The
            // elapsed time is cast to int, which truncates it to whole milliseconds; e.g. 1234.9
            // ms becomes "1234".
            Dictionary<string, string> keyValuePairs = new Dictionary<string, string>
            {
                {"keyType01", "15"}, {"keyValue01", EmptyIfNull(IdentityProvider.GetIdentity())},
                {"keyType02", "15"}, {"keyValue02", EmptyIfNull(adEvent.Placement)},
                {"keyType03", "15"}, {"keyValue03", EmptyIfNull(adEvent.AdId)},
                {"keyType04", "15"}, {"keyValue04", adEvent.EventType.ToString()},
                {"keyType05", "15"}, {"keyValue05", NimbleNetwork.GetNetworkStatus().ToString()},
                {"keyType06", "7"}, {"keyValue06", ((int) adEvent.TimeSinceRequested.TotalMilliseconds).ToString()}
            };

            NimbleTelemetry.LogCustomEvent(EVENT_TYPE, EVENT_NAME, keyValuePairs);
        }

        private string EmptyIfNull(string maybeString)
        {
            // Null and empty both map to string.Empty, so no telemetry value is null.
            return string.IsNullOrEmpty(maybeString) ? string.Empty : maybeString;
        }
    }
}
