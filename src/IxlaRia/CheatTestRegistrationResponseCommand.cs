/*
 * Passes an injected string to the login controller's cheat setter, then starts registration with
 * a freshly constructed registration data object.
 */
namespace IxlaRia
{

    using strange.extensions.command.impl;

    public class CheatTestRegistrationResponseCommand : Command
    {

        [Inject]
        public string cheatResponseString { private get; set; }

        [Inject]
        public IDrateDorLoginController EALoginViewController { private get; set; }

		[Inject]
		public InitiateDrateDorRegistrationSignal InitiateDrateDorRegistrationSignal { private get; set; }

        public override void Execute()
        {
            EALoginViewController.CheatSetRegistrationResponse(cheatResponseString);
			InitiateDrateDorRegistrationSignal.Dispatch(new DrateDorRegistrationData());
        }

    }

}
