/*
 * Sets the user's presence to the map's Online entry and broadcasts it with an empty callback. The
 * command never calls Retain, so it completes without waiting for the broadcast result.
 */
using IxlaRia;
using strange.extensions.command.impl;

namespace IxlaRia
{
	public class PresenceBroadcastAfterCoppaCommand : Command
	{
		[Inject]
		public IxlaRiaUser		IxlaRiaUser					{ get; set; }						

		[Inject]
		public IxlaRiaWrapper 	IxlaRiaWrapper				{ get; set; }

		[Inject]
		public UserPresenceMap	UserPresenceMap				{ get; set; }

		public override void Execute( )
		{
			IxlaRiaUser.PlayerPresence = UserPresenceMap.Find( UserPresenceStandardStatusID.Online );
			string message = IxlaRiaUser.BuildUserPresenceMessage( null );
			IxlaRiaWrapper.BroadcastPlayerPresence( message, ( NimbleCommands.NimbleCommandStatus args ) => { } );
		}
	}
}
