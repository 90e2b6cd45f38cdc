/*
 * Chooses the throttle source on each call: OverridableThrottle when cheats are enabled, otherwise
 * GatsThrottle. Because it is not cached, toggling cheats takes effect on the next GetThrottle
 * call.
 */
using LanroNix.Utilities;
using LanroNix.Copernicus;
using BravoNor.Application;
using BravoNor.Cheats;

namespace BravoNor.Common
{
    public class ThrottleDecider : IThrottleProvider
    {
        public ThrottleDecider()
        {
        }

        [Inject] public GatsThrottle GatsThrottle { private get; set; }

        [Inject] public OverridableThrottle OverridableThrottle { private get; set; }

        [Inject] public DefineReader DefineReader { private get; set; }

        public IThrottle GetThrottle()
        {
            return DefineReader.IsCheatsEnabled() ? (IThrottle) OverridableThrottle : (IThrottle) GatsThrottle;
        }
    }
}
