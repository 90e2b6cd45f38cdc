using LanroNix.Utilities;
using BravoNor.Engine;
using strange.extensions.injector.api;

namespace BravoNor.NetworkRequest
{
	/// <summary>
	/// Adapts the ILog interface onto the NET channel of the game logger.
	/// </summary>
	public class HeroesNetworkLog : ILog
	{	
		[Inject]
		public ChannelLogger ChannelLogger { private get; set;}
		
		public void Debug(string message)
		{
			ChannelLogger.LogDebug(ChannelPrefix.NET, message);
		}

		public void Warning(string message)
		{
			ChannelLogger.LogWarning(ChannelPrefix.NET, message);
		}

		public void Error(string message)
		{
			ChannelLogger.LogError(ChannelPrefix.NET, message);
		}
	}
}
