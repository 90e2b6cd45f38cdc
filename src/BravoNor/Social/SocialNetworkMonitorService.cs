/*
 * Turns the network status observer's boolean callback into separate lost and restored signals,
 * and SocialBinder routes each of these to its own command. Listening runs from StartMonitor until
 * StopMonitor removes the same handler.
 */
namespace BravoNor.Social
{
    public class SocialNetworkMonitorService : INetworkMonitorService
    {
        [Inject]
        public NetworkLostSignal NetworkLostSignal { private get; set; }

        [Inject]
        public NetworkRestoredSignal NetworkRestoredSignal { private get; set; }

        [Inject]
        public NetworkStatusObserver StatusObserver { private get; set; }

        public void StartMonitor()
        {
            StatusObserver.AddListener(StatusChanged);
        }

        private void StatusChanged(bool networkStatus)
        {
            if (networkStatus)
            {
                NetworkRestoredSignal.Dispatch();
            }
            else
            {
                NetworkLostSignal.Dispatch();
            }
        }

        public void StopMonitor()
        {
           StatusObserver.RemoveListener(StatusChanged);
        }
    }
}
