/*
 * When executed, logs at debug level on the STARTUP channel how many seconds have passed since the
 * application started.
 */
using BravoNor.Engine;
using BravoNor.Application;
using UnityEngine;


namespace BravoNor.Game
{
	public class LogStartupTimeCommand: HeroesCommand
	{
		[Inject]
		public ChannelLogger ChannelLogger { private get; set; }

		public override void Execute()
		{
			ChannelLogger.LogDebug( "STARTUP", string.Format( "startup took {0} seconds", Time.realtimeSinceStartup ) );
		}
	}
}
