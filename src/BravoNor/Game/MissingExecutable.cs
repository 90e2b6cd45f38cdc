/*
 * Fallback executable that only logs a GAME-channel warning naming the record it received.
 */
using BravoNor.Engine;

namespace BravoNor.Game
{
	public class MissingExecutable : Executable
	{
		private readonly ChannelLogger Logger;
		
		public MissingExecutable(ChannelLogger logger)
		{
			Logger = logger;
		}
		
		public void Execute(Record record)
		{
			Logger.LogWarning("GAME", record + " is missing an executable");
		}
	}
}
