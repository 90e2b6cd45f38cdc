/*
 * Removes the blocking spinner overlay by popping the screen named NetworkRequestSpinner, the name
 * ShowScreenBlockingNetworkRequestSpinnerCommand assigns.
 */
using BravoNor.Common;
using BravoNor.Application;
using strange.extensions.injector.api;

namespace BravoNor.NetworkRequest
{
	public class HideScreenBlockingNetworkRequestSpinnerCommand : HeroesCommand
	{
		[Inject]
		public ScreenLoader ScreenLoader{ private get; set; }

		public override void Execute()
		{
			ScreenLoader.PopScreenByName("NetworkRequestSpinner");
		}
	}
}
