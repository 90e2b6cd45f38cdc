/*
 * Command that only dispatches the injected HideForegroundNetworkRequestSpinnerSignal; whatever
 * listens to that signal does the actual hiding.
 */
using strange.extensions.command.impl;
using strange.extensions.injector.api;

namespace BravoNor.NetworkRequest
{
	public class HideNetworkRequestSpinnerCommand : Command
	{
		[Inject]
		public HideForegroundNetworkRequestSpinnerSignal HideForegroundNetworkRequestSpinnerSignal { private get; set; }
			
		public override void Execute()
		{
			HideForegroundNetworkRequestSpinnerSignal.Dispatch();
		}
	}
}
