/*
 * Handles a presence change whose status id is the signal's string payload. It resolves the id in
 * the shared map, stores the result on the user and broadcasts a new message. The command stays
 * retained until the broadcast callback releases it.
 */
using IxlaRia;
using strange.extensions.command.impl;

namespace IxlaRia
{
	public class PresenceBroadcastSignal : strange.extensions.signal.impl.Signal<string>
	{
	}

	public class PresenceBroadcastCommand : Command
	{
		[Inject]
		public string							PlayerPresenceStatus		{ get; set; }

		[Inject]
		public IxlaRiaUser						IxlaRiaUser					{ get; set; }						

		[Inject]
		public IxlaRiaWrapper					IxlaRiaWrapper				{ get; set; }

		[Inject]
		public UserPresenceMap					UserPresenceMap				{ get; set; }

		public override void Execute( )
		{
			Retain( );
			IxlaRiaUser.PlayerPresence = UserPresenceMap.Find( PlayerPresenceStatus );
			string message = IxlaRiaUser.BuildUserPresenceMessage( null );
			IxlaRiaWrapper.BroadcastPlayerPresence( message, OnBroadcastPlayerPresenceCallback );
			// Runs right after the broadcast starts, without waiting for its callback.
			IxlaRiaWrapper.Cheat_UpdateUserDisplay( );
		}

		private void OnBroadcastPlayerPresenceCallback( NimbleCommands.NimbleCommandStatus status )
		{
			Release( );
		}
	}
}
