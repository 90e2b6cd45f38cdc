/*
 * Command that logs a verbose note and calls Init on the injected clock sync detector, which
 * subscribes it to HTTP responses; each run adds another subscription.
 */
using BravoNor.Application;
using BravoNor.Engine;
using strange.extensions.injector.api;

namespace BravoNor.NetworkRequest
{
	public class InitializeServerClientClockSyncDetectorCommand : HeroesCommand
	{

		[Inject]
		public ServerClientClockSyncDetector ServerClientClockSyncDetector { private get; set; }

		[Inject]
		public ChannelLogger ChannelLogger{ private get; set; }

		public override void Execute()
		{
			ChannelLogger.LogVerbose(LogChannels.NETWORK, "Initializing ServerClientClockSyncDetector");
			ServerClientClockSyncDetector.Init();
		}
	}
}
