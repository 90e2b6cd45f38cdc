/*
 * Adds debug-menu actions for Facebook login, logout and the current access token, but only once a
 * user is loaded. Login asks for the user_friends scope and logs whether its callback carried an
 * error. The token entry shows the token both in its label and in its log output.
 */
namespace BravoNor.Utilities
{
    using Cheats;
    using Engine;
    using Identity;
    using strange.extensions.injector.api;
    using SimpleJSON;

    public class FacebookDebugEntrySetBuilder : DebugEntrySetBuilder
    {
        [Inject]
        public UserService UserService { private get; set; }

        [Inject]
        public ChannelLogger ChannelLogger { private get; set; }

        public void AddEntries(DebugMenuEntrySet entrySet)
        {
            if (!UserService.IsUserLoaded())
            {
                // With no user loaded, the entry set receives no Facebook entries at all.
                return;
            }
            entrySet.AddActionEntry("Facebook/Login", TriggerLogin);
            entrySet.AddActionEntry("Facebook/Logout", TriggerLogout);
            AddAccessTokenEntry(entrySet);
        }

        void TriggerLogin()
        {
            string[] facebookScope = new string[] { "user_friends" };
            NimbleBridge_Facebook2.GetComponent().Login(facebookScope, (data, error) =>
            {
                // The callback's data is never inspected, so a null error is the only signal of
                // success; that is why the log message is hedged.
                if (error.IsNull())
                {
                    ChannelLogger.LogDebug("NIM_EVT", "FB Login probably worked");
                }
                else
                {
                    ChannelLogger.LogDebug("NIM_EVT", "Login callback with error.Code: " + error.GetCode());
                }
            });
        }

        void TriggerLogout()
        {
            NimbleBridge_Facebook2.GetComponent().Logout();
        }

        void AddAccessTokenEntry(DebugMenuEntrySet entrySet)
        {
            // The token is read once, when the entries are built. A later login or logout does not
            // change this label or the logged value until the entries are built again.
            var accessToken = NimbleBridge_Facebook2.GetComponent().GetAccessToken();
            var fieldName = "Facebook/AccessToken: " + accessToken;
            entrySet.AddActionEntry(fieldName,
                () => ChannelLogger.LogDebug("NIM_EVT", "Facebook access token: " + accessToken));
        }
    }
}
