/*
 * Forwards a completed registration to the login controller through a single call. The command
 * holds no state of its own.
 */
using strange.extensions.command.impl;

namespace IxlaRia
{
    public class DrateDorRegistrationCompleteCommand : Command
    {
        [Inject]
        public IDrateDorLoginController EALoginViewController { private get; set; }

        public override void Execute()
        {
            EALoginViewController.DrateDorRegistrationComplete();
        }
    }
}
