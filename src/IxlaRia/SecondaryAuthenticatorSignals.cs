/*
 * Declares the signals for logging in to and out of secondary authenticators, Google sign-in and
 * sign-out, Game Center login states, and fetching or invalidating Facebook info. The four signals
 * named for the secondary authenticator carry a string; the others carry no value, so listeners
 * learn only that the event happened.
 */
using strange.extensions.signal.impl;

namespace IxlaRia
{
    /// <summary>
    /// Carries the authenticator key (AuthenticatorKeys).
    /// </summary>
    public class LoginToSecondaryAuthenticatorSuccessfulSignal : Signal<string> { }

    public class LoginToSecondaryAuthenticatorFailedSignal : Signal<string> { }

    public class StartedLoginToSecondaryAuthenticatorSignal : Signal<string> { }

    public class LogoutFomSecondaryAuthenticatorSuccessfulSignal : Signal<string> { }

    public class StartFetchFacebookInfoSignal : Signal { }

    public class GoogleSignInSignal : Signal { }

    public class GoogleSignOutSignal : Signal { }

    public class OnGameCenterLoggingInSignal : Signal { }

    public class OnGameCenterLoginSuccededSignal : Signal { }

    public class OnGameCenterLoginCancelledSignal : Signal { }

    public class OnGameCenterLoggedOutSignal : Signal { }

    public class InvalidateFacebookInfoSignal : Signal { }

    public class FetchFacebookUserInfoSignal : Signal { }

    public class FetchFacebookFriendsInfoSignal : Signal { }
}
