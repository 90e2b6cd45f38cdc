/*
 * Connects the presence service when its signal fires and keeps the command retained until the
 * connection callback. That callback first installs the presence status callbacks. It then
 * dispatches the connected signal on Success, or the failed signal for any other status, and
 * releases the command.
 */
using IxlaRia;
using strange.extensions.command.impl;

namespace IxlaRia
{
	public class PresenceServiceSetupSignal : strange.extensions.signal.impl.Signal
	{
	}

	public class PresenceServiceSetupCommand : Command
	{
		[Inject]
		public IxlaRiaWrapper 					IxlaRiaWrapper				{ get; set; }

		[Inject]
		public PresenceServiceConnectedSignal 	PresenceServiceConnected 	{ get; set; }

		[Inject]
		public SetupPresenceServiceFailedSignal SetupPresenceFailed 		{ get; set; }

		public override void Execute( )
		{
			Retain( );
			IxlaRiaWrapper.ConnectToPresenceService( PresenceConnectionCallback );
		}
			
		public void PresenceConnectionCallback( NimbleCommands.NimbleCommandStatus status )
		{
			IxlaRiaWrapper.SetPresenceStatusCallbacks( );
			if( status == NimbleCommands.NimbleCommandStatus.Success )
			{
				PresenceServiceConnected.Dispatch( );
			}
			else
			{
				SetupPresenceFailed.Dispatch( );
			}
			Release( );
		}
	}
}
