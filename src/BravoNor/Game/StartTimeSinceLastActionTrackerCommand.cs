/*
 * Starts the injected time-since-last-action tracker when executed and does nothing else.
 */
using strange.extensions.command.impl;
using BravoNor.Application;

namespace BravoNor.Game
{
	public class StartTimeSinceLastActionTrackerCommand : HeroesCommand
	{
		[Inject]
		public TimeSinceLastActionTrackerInterface TimeSinceLastActionTracker { private get; set;}
		
		public override void Execute()
		{
			TimeSinceLastActionTracker.StartTracking();
		}
	}
}
