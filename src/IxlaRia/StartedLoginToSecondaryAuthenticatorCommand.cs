/*
 * Reports that a secondary-authenticator login has started by dispatching the shared status-event
 * signal with the injected authenticator string and the LoginStarted event.
 */
using strange.extensions.command.impl;

namespace IxlaRia
{

    public class StartedLoginToSecondaryAuthenticatorCommand : Command
    {

        [Inject]
        public string Authenticator { private get; set; }

        [Inject]
        public SocialSecondaryAuthenticatorStatusEventSignal SocialSecondaryAuthenticatorStatusEventSignal { private get; set; }

        public override void Execute()
        {
            SocialSecondaryAuthenticatorStatusEventSignal.Dispatch(new SocialSecondaryAuthenticatorStatusParams(Authenticator,
                    SocialSecondaryAuthenticatorStatusEvent.LoginStarted));
        }
    }
}
