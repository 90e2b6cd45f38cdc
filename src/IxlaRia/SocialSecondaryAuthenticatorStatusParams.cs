/*
 * Bundles an authenticator name with its status event so the status signal carries one object,
 * which IxlaRiaClientDispatcher passes to SecondaryAuthenticatorStatusEvent.
 */
using strange.extensions.signal.impl;

namespace IxlaRia
{
    public class SocialSecondaryAuthenticatorStatusParams
    {
        public string Authenticator;
        public SocialSecondaryAuthenticatorStatusEvent Status;

        /// <summary>
        /// Stores both arguments as given, without any checks.
        /// </summary>
        public SocialSecondaryAuthenticatorStatusParams(string authenticator, 
                                                        SocialSecondaryAuthenticatorStatusEvent status)
        {
            Authenticator = authenticator;
            Status = status;
        }
    }

    public class SocialSecondaryAuthenticatorStatusEventSignal : Signal<SocialSecondaryAuthenticatorStatusParams>
    {
    }
}
