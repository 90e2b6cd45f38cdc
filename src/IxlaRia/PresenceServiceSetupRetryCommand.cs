/*
 * Reconnects the presence service, then dispatches the connected signal on Success or the failed
 * signal otherwise. The command never retains itself, so the callback can arrive after the command
 * has finished.
 */
using IxlaRia;
using strange.extensions.command.impl;

namespace IxlaRia
{
	public class PresenceServiceSetupRetryCommand : Command
	{
		[Inject]
		public IxlaRiaWrapper 						IxlaRiaWrapper				{ get; set; }

		[Inject]
		public PresenceServiceConnectedSignal 		PresenceServiceConnected 	{ get; set; }

		[Inject]
		public SetupPresenceServiceFailedSignal 	PresenceServiceSetupFailed	{ get; set; }

		public override void Execute( )
		{
			IxlaRiaWrapper.ReconnectToPresenceService( PresenceConnectionCallback );
		}

		public void PresenceConnectionCallback( NimbleCommands.NimbleCommandStatus status )
		{
			if( status == NimbleCommands.NimbleCommandStatus.Success )
			{
				PresenceServiceConnected.Dispatch( );
			}
			else
			{
				PresenceServiceSetupFailed.Dispatch( );
			}
		}
	}
}
