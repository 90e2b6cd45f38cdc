/*
 * Network status backed by the bridge network component, which is fetched once at construction;
 * the OK check compares the bridge status against STATUS_OK.
 */
namespace BravoNor.Common
{
    public class NimbleNetworkWrapper : NimbleNetwork
    {
        private readonly NimbleBridge_Network WrappedNimbleNetwork;

        public NimbleNetworkWrapper()
        {
            // Held for the life of the wrapper, so the component must exist when the wrapper is
            // built.
            this.WrappedNimbleNetwork = NimbleBridge_Network.GetComponent();
        }

        public NimbleBridge_Network.NimbleBridge_Network_Status GetNetworkStatus()
        {
             return WrappedNimbleNetwork.GetNetworkStatus();
        }

        public bool IsNetworkWifi()
        {
             return WrappedNimbleNetwork.IsNetworkWifi();
        }

        public bool IsNetworkStatusOk()
        {
            return GetNetworkStatus() == NimbleBridge_Network.NimbleBridge_Network_Status.STATUS_OK;
        }
    }
}
