/*
 * Reports PvP server authority as on exactly when the ServerAuthoritativePvp throttle is enabled.
 */
using BravoNor.Common;
using BravoNor.Multiplayer.Networking;

namespace BravoNor.PVP
{
    public class UnityPvpAuthorityDecider : PvpAuthorityDecider
    {
        [Inject]
        public ThrottleLookup Throttles { private get; set; }

        public bool IsUsingPvpServerAuthority()
        {
            return Throttles.IsThrottleEnabled(GatsFeatureToggleKeys.ServerAuthoritativePvp);
        }
    }
}
