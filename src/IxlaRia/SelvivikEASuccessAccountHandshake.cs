/*
 * Defines the signal raised after registration completes and the command that has the injected
 * success controller load and show the account-created view.
 */
using strange.extensions.signal.impl;
using strange.extensions.command.impl;
using BravoNor.Core;
namespace IxlaRia
{
	public class ShowDrateDorCreatedViewSignal : Signal
	{
	}

	public class ShowDrateDorCreatedViewCommand : Command
    {
		[Inject]
		public IDrateDorRegistrationSuccessfulController DrateDorRegistrationSuccessfulController {private get; set; }		

		public override void Execute()
		{
			DrateDorRegistrationSuccessfulController.LoadAndShowAccountCreatedView();
		}
	}
}
