/*
 * When executed, this command starts the injected automation server with the fixed argument 1337.
 */
using BravoNor.Application;
using strange.extensions.command.api;

namespace BravoNor.Utilities
{
	public class AutomationServerStartCommand : HeroesCommand
	{
		[Inject]
		public AutomationServerControllerInterface AutomationServer { private get; set; }

		public override void Execute()
		{
			AutomationServer.StartServer(1337);
		}
	}
}
