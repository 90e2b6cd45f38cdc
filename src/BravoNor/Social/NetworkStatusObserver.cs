/*
 * Gives the periodic observer base the current network state: true when NimbleNetwork reports the
 * network status as OK.
 */
using BravoNor.Application;
using BravoNor.Common;

namespace BravoNor.Social
{
    public class NetworkStatusObserver : PeriodicRefreshStatusObserver<bool>
    {
        [Inject]
        public NimbleNetwork NimbleNetwork { private get; set; }

        public override bool GetCurrentStatus()
        {
            return NimbleNetwork.IsNetworkStatusOk();
        }
    }
}
