/*
 * Declares the signals and payload for account registration, login, logout and the related cheats.
 */
using strange.extensions.signal.impl;

namespace IxlaRia
{
    /// <summary>
    /// The payload of InitiateDrateDorRegistrationSignal: the email and date of birth entered by
    /// the user, both kept as text.
    /// </summary>
    public class DrateDorRegistrationData
    {
        public string UserEmail;
        public string UserDob;
    }

    public class InitiateDrateDorRegistrationSignal : Signal<DrateDorRegistrationData> { }

    public class LoginToDrateDorWithCodeSignal : Signal<DrateDorLoginWithCodeData> { }

    public class LoginToDrateDorWithPaswordSignal : Signal<DrateDorLoginWithPasswordData> { }

    public class ResendDrateDorAuthorizeCodeSignal : Signal<DrateDorRegistrationResendCodeData> { }

    public class DrateDorRegistrationCompleteSignal : Signal { }

    public class InitiateDrateDorLoginFlowSignal : Signal { }

    public class LogoutOfDrateDorSignal : Signal { }

    /// <summary>
    /// Feeds a made-up registration response (an error code) to the login controller.
    /// </summary>
    public class CheatTestRegistrationResponseSignal : Signal<string> { }

    public class CheatCloseRegistrationSuccessViewSignal : Signal { }
}
