/*
 * Strange command that, when its signal fires, has the injected registration-success controller
 * close the account-created view if one is loaded.
 */
using strange.extensions.signal.impl;
using strange.extensions.command.impl;
using BravoNor.Core;

namespace IxlaRia
{
	public class CheatCloseRegistrationSuccessViewCommand : Command
	{
		[Inject]
		public IDrateDorRegistrationSuccessfulController DrateDorRegistrationSuccessfulController {get; set; }		

		public override void Execute()
		{
			DrateDorRegistrationSuccessfulController.CheatCloseAccountCreatedView();
		}
	}
}
