/*
 * A command whose only effect when executed is one debug log line on the PVP channel.
 */
using BravoNor.Engine;
using BravoNor.Application;

namespace BravoNor.Game
{
	public class WaitForDisconnectedOpponentCommand : HeroesCommand
	{
		[Inject]
		public ChannelLogger Logger { private get; set; }
				
		public WaitForDisconnectedOpponentCommand()
		{
		}

		public override void Execute()
		{
			Logger.LogDebug("PVP", "Start Waiting For Disconnected Opponent");
		}
	}


}
