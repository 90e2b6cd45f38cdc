/*
 * Decides whether an inactive time, in seconds, has reached a threshold read from the environment
 * property PvpInactivityTime, with 45 as the default. In the editor it always answers false.
 */
using BravoNor.Application;
using BravoNor.Common;
namespace BravoNor.PVP
{
    public class InactiveTimeThresholdDecider
    {
        private const string PVP_INACTIVITYTIME = "PvpInactivityTime";
        public const int DEFAULT_SECONDS = 45;

        [Inject]
        public GatsClientInterface GatsClient { private get; set; }
        [Inject]
        public DefineReader Defines { private get; set; }

        public virtual bool HasExceededThreshold(float timeInactive)
        {
            if (Defines.IsEditor())
            {
                return false;
            }
            var threshold = GatsClient.GetEnvironmentIntegerProperty(PVP_INACTIVITYTIME, DEFAULT_SECONDS);
            // The comparison is >=, so with the default exactly 45 seconds already counts as
            // exceeded.
            return timeInactive >= threshold;
        }
    }
}
