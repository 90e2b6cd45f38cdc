/*
 * Command that only dispatches the injected ShowForegroundNetworkRequestSpinnerSignal; whatever
 * listens to that signal shows the spinner.
 */
using strange.extensions.command.impl;
using strange.extensions.injector.api;

namespace BravoNor.NetworkRequest
{
	public class ShowNetworkRequestSpinnerCommand : Command
	{
		[Inject]
		public ShowForegroundNetworkRequestSpinnerSignal ShowForegroundNetworkRequestSpinnerSignal { private get; set; }

		public override void Execute()
		{
			ShowForegroundNetworkRequestSpinnerSignal.Dispatch();
		}
	}
}
