/*
 * Defines the signal that opens the DrateDor sign-up screen and the command that has the injected
 * login controller load and show it.
 */
using strange.extensions.signal.impl;
using strange.extensions.command.impl;
using BravoNor.Core;

namespace IxlaRia
{
	public class OpenDrateDorLoginViewSignal: Signal
	{
	}

	public class OpenDrateDorLoginViewCommand : Command 
	{
		[Inject]
		public IDrateDorLoginController LoginStateController { private get; set; }

		public override void Execute()
		{
			LoginStateController.LoadAndShowSignUpView();
		}
			
	}
}
