/*
 * Implements the utilities ILog interface by forwarding debug, warning and error messages to the
 * injected ChannelLogger on the network channel.
 */
using LanroNix.Utilities;
using BravoNor.Engine;
using strange.extensions.injector.api;

namespace BravoNor.NetworkRequest
{
	public class HeroesNetworkLog : ILog
	{	
		[Inject]
		public ChannelLogger ChannelLogger { private get; set;}
		
		public void Debug(string message)
		{
			ChannelLogger.LogDebug(LogChannels.NETWORK, message);
		}

		public void Warning(string message)
		{
			ChannelLogger.LogWarning(LogChannels.NETWORK, message);
		}

		public void Error(string message)
		{
			ChannelLogger.LogError(LogChannels.NETWORK, message);
		}
	}
}
