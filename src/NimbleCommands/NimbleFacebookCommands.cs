/*
 * Facebook login command that requests the "user_friends" permission through the injected wrapper.
 * It reports Success or Fail through the delegate supplied with the signal's dispatch.
 */
using IxlaRia;
using NimbleCommands;
using SimpleJSON;
using strange.extensions.command.api;
using UnityEngine;

namespace NimbleCommands 
{
    public class NimbleFacebookLoginSignal : strange.extensions.signal.impl.Signal< NimbleCommandDelegate > { }

    public class NimbleFacebookLoginCommand : NimbleCommand
    {
        [Inject]
        public IxlaRiaWrapper IxlaRiaWrapper { private get; set; }

        public override void Execute()
        {
            Login();
        }

        public void Login() 
        {   
            string[] permissionList = { "user_friends" };

            IxlaRiaWrapper.NimbleFacebook.Login (permissionList, FBLoginRequestCallback);
        }

        private void FBLoginRequestCallback(JSONNode data, NimbleBridge_Error response) 
        {
            // On failure the command reports Fail and returns before setting the logged-in flag or
            // connecting.
            if (!NimbleErrorUtilities.IsSuccess(response)) 
            {
                NimbleCommandDelegate.Invoke( NimbleCommandStatus.Fail );

                return;
            }

            // The static flag is set before connecting, and Success is reported only after
            // ConnectToFB is called with the fresh access token.
            NimbleFacebookWrapper.isLoggedIn = true;
            IxlaRiaWrapper.NimbleFacebook.ConnectToFB(IxlaRiaWrapper.NimbleFacebook.GetAccessToken());

            NimbleCommandDelegate.Invoke( NimbleCommandStatus.Success );
        }
    }

    public class NimbleFacebookRequestFriendsInfoSignal : strange.extensions.signal.impl.Signal< NimbleCommandDelegate > { }
}
