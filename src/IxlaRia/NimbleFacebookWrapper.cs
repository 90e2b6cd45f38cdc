namespace IxlaRia
{
    /// <summary>
    /// Wraps the Facebook bridge and its connector service behind NimbleFacebook. The callback
    /// constructor fetches both components and registers the given state-change callback. It keeps
    /// the returned listener so the finalizer can remove it. Login, logout, friend and user-info
    /// requests, and token and state reads go to the Facebook component; ConnectToFB hands a token
    /// to the connector.
    /// </summary>
    public class NimbleFacebookWrapper : NimbleFacebook
    {
        public static bool isLoggedIn;
		private readonly NimbleBridge_Facebook2 WrappedFacebookService;
        private readonly NimbleBridge_FacebookConnectorService WrappedFacebookConnectorService;
        private NimbleBridge_Facebook2.StateChangedListener fbConnectionStateChangedListener;

        /// <summary>
        /// This constructor leaves both components and the listener unset. The finalizer's null
        /// check covers instances created this way.
        /// </summary>
        public NimbleFacebookWrapper()
        {
        }

        public NimbleFacebookWrapper(NimbleBridge_Facebook2.StateChangedCallback fbStateChangedCallback)
        {
            WrappedFacebookService = NimbleBridge_Facebook2.GetComponent();
            WrappedFacebookConnectorService = NimbleBridge_FacebookConnectorService.GetComponent();
            // The returned listener handle is what RemoveStateChangedListener needs later to
            // unregister the callback.
            fbConnectionStateChangedListener = WrappedFacebookService.AddStateChangedListener(fbStateChangedCallback);
        }

        /// <summary>
        /// The finalizer runs only when the garbage collector reclaims the wrapper. Until then, the
        /// registered callback keeps receiving state changes.
        /// </summary>
        ~NimbleFacebookWrapper()
        {
            if (WrappedFacebookService != null)
            {
                WrappedFacebookService.RemoveStateChangedListener(fbConnectionStateChangedListener);
            }
        }

        public void Login(string[] permissions, NimbleBridge_Facebook2.RequestCallback requestCallback)
        {
            WrappedFacebookService.Login(permissions, requestCallback);
        }

        public virtual void Logout()
        {
            WrappedFacebookService.Logout();
        }

        public void RequestFriendsInfo(System.Collections.Generic.Dictionary<string, string> dict,
            NimbleBridge_Facebook2.RequestCallback requestCallback)
        {
            WrappedFacebookService.RequestFriends(dict, requestCallback);
        }

        public void RequestUserInfo(System.Collections.Generic.Dictionary<string, string> dict,
            NimbleBridge_Facebook2.RequestCallback requestCallback)
        {
            WrappedFacebookService.RequestUserInfo(dict, requestCallback);
        }

        public void ConnectToFB(string accessToken)
        {
            WrappedFacebookConnectorService.Connect(accessToken);
        }

        public string GetAccessToken()
        {
            return WrappedFacebookService.GetAccessToken();
        }

        public NimbleBridge_Facebook2.State GetState()
        {
            return WrappedFacebookService.GetState();
        }
    }
}
