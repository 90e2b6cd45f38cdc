/*
 * Gates an action on connectivity. If the network status is OK and NimbleNexus reports ready, it
 * runs the response's connected callback. Otherwise it loads the not-connected screen, hands that
 * screen the same response, and then runs the not-connected callback. Either callback may be null,
 * in which case it is skipped.
 */
using strange.extensions.command.impl;

namespace IxlaRia
{
    public class SocialNetworkConnectionGateCommand : Command
    {
        [Inject]
        public IxlaRiaWrapper IxlaRiaWrapper { private get; set; }

        [Inject]
        public SocialNetworkConnectionGateResponse Response { get; set; }

        [Inject]
        public IScreenLoader ScreenLoader { get; set; }

        public override void Execute()
        {
            // The network check runs first, so IsReady is read only when the status is OK.
            bool isConnected = CheckForInternetConnection() && IxlaRiaWrapper.NimbleNexus.IsReady;
            if (isConnected)
            {
                if (Response.NetworkConnectedAction != null)
                {
                    Response.NetworkConnectedAction();
                }
            }
            else
            {
                // The view receives the response before the not-connected callback runs.
                NotConnectedView notConnectedView = ScreenLoader.LoadScreenView<NotConnectedView>(PrefabPathConfigKey.NotConnected);
                notConnectedView.Response = Response;

                if (Response.NetworkNotConnectedAction != null)
                {
                    Response.NetworkNotConnectedAction.Invoke();
                }
            }
        }

        private bool CheckForInternetConnection()
        {
            // Reads the status through the static IxlaRiaWrapper.Instance rather than the injected
            // wrapper.
            return IxlaRiaWrapper.Instance.NimbleNetworkWrapper.GetNetworkStatus() == NimbleBridge_Network.NimbleBridge_Network_Status.STATUS_OK; 
        }
    }
}
