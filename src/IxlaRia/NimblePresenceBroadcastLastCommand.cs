/*
 * Rebroadcasts the user's last stored presence. When LastPlayerPresence is set, the command
 * retains itself, resolves the presence through the shared map and builds the message. It is
 * released once the broadcast callback fires; otherwise it finishes at once.
 */
using IxlaRia;
using strange.extensions.command.impl;

namespace IxlaRia
{
	public class PresenceBroadcastLastSignal : strange.extensions.signal.impl.Signal
	{
	}
		
	public class PresenceBroadcastLastCommand : Command
	{
		[Inject]
		public IxlaRiaUser						IxlaRiaUser					{ get; set; }						

		[Inject]
		public UserPresenceMap					UserPresenceMap				{ get; set; }

		public override void Execute( )
		{
			if( !string.IsNullOrEmpty( IxlaRiaUser.LastPlayerPresence ) )
			{
				Retain( );
				IxlaRiaUser.PlayerPresence = UserPresenceMap.Find( IxlaRiaUser.LastPlayerPresence );
				string message = IxlaRiaUser.BuildUserPresenceMessage( IxlaRiaUser.LastPlayerPresence );
				// Reached through the static Instance, not through injection.
				IxlaRiaWrapper.Instance.BroadcastPlayerPresence( message, OnBroadcastPlayerPresenceCallback );
			}
		}

		private void OnBroadcastPlayerPresenceCallback( NimbleCommands.NimbleCommandStatus status )
		{
			Release( );
		}
	}
}
