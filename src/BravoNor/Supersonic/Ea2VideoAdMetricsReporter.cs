/*
 * Logs a video-ad funnel event under fixed event constants, tagging it with the player identity
 * and the UI entry source.
 */
using BravoNor.Common;
using BravoNor.CopernicusEvents;
using BravoNor.Identity;

namespace BravoNor.Supersonic
{
    public class Ea2VideoAdMetricsReporter : IEa2VideoAdMetricsReporter
    {
        public const string EADP_EVENT_TYPE = "EA2";
        public const int EADP_EVENT_NUMBER = 3577;
        public const string EADP_EVENT_NAME = "EA^2 Funnel";

        [Inject]
        public NimbleCustomEventLoggerInterface NimbleCustomEventLogger
        {
            private get;
            set;
        }

        [Inject]
        public IdentityProvider IdentityProvider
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

        public void ReportEvent(string placementName, string eventName)
        {
            string userId = IdentityProvider.GetIdentity();

            // The values are sent in this order: user id, event type, entry source, event name and
            // placement name.
            NimbleCustomEventLogger.LogEvent(EADP_EVENT_NUMBER, EADP_EVENT_NAME, new string[]
            {
                userId,
                EADP_EVENT_TYPE,
                UIBehaviorEntrySourceDecider.GetEntrySource().ToString(),
                eventName,
                placementName
            });
        }
    }
}
