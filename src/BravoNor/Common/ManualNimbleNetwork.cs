namespace BravoNor.Common
{
    public class ManualNimbleNetwork : NimbleNetwork
    {
        /// <summary>
        /// Defaults to OK and Wi-Fi, so IsNetworkStatusOk returns true until changed.
        /// </summary>
        public NimbleBridge_Network.NimbleBridge_Network_Status CurrentNetworkStatus = NimbleBridge_Network.NimbleBridge_Network_Status.STATUS_OK;
        public bool CurrentIsNetworkWifi = true;

        public NimbleBridge_Network.NimbleBridge_Network_Status GetNetworkStatus()
        {
            return CurrentNetworkStatus;
        }

        public bool IsNetworkWifi()
        {
            return CurrentIsNetworkWifi;
        }

        public bool IsNetworkStatusOk()
        {
            return GetNetworkStatus() == NimbleBridge_Network.NimbleBridge_Network_Status.STATUS_OK;
        }
    }
}
