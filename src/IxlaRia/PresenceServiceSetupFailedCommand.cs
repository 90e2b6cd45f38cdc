/*
 * Responds by asking the bootstrap controller to retry presence setup.
 */
namespace IxlaRia
{
	public class PresenceServiceSetupFailedCommand : strange.extensions.command.impl.Command
	{
		[Inject]
		public BootstrapController	Controller		{ get; set; }

		public override void Execute( )
		{
			Controller.RetrySetupPresenceService( );
		}
	}
}
