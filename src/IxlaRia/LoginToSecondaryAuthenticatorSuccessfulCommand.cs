/*
 * Reports a successful secondary-authenticator login by dispatching the shared status-event signal
 * with the injected authenticator string and the Success event.
 */
using strange.extensions.command.impl;

namespace IxlaRia
{

    public class LoginToSecondaryAuthenticatorSuccessfulCommand : Command
    {

        [Inject]
        public string Authenticator { private get; set; }

        [Inject]
        public SocialSecondaryAuthenticatorStatusEventSignal SocialSecondaryAuthenticatorStatusEventSignal { private get; set; }

        public override void Execute()
        {
            SocialSecondaryAuthenticatorStatusEventSignal.Dispatch(new SocialSecondaryAuthenticatorStatusParams(Authenticator,
                    SocialSecondaryAuthenticatorStatusEvent.Success));
        }
    }
}
