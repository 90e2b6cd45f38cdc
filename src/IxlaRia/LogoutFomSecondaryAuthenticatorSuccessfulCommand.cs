/*
 * Reports a completed secondary-authenticator logout by dispatching the shared status-event signal
 * with the injected authenticator string and the Logout event.
 */
using strange.extensions.command.impl;

namespace IxlaRia
{

    public class LogoutFomSecondaryAuthenticatorSuccessfulCommand : Command
    {

        [Inject]
        public string Authenticator { private get; set; }

        [Inject]
        public SocialSecondaryAuthenticatorStatusEventSignal SocialSecondaryAuthenticatorStatusEventSignal { private get; set; }

        public override void Execute()
        {
            SocialSecondaryAuthenticatorStatusEventSignal.Dispatch(new SocialSecondaryAuthenticatorStatusParams(Authenticator,
                    SocialSecondaryAuthenticatorStatusEvent.Logout));
        }
    }
}
