/*
 * Subscribes, in one call, to presence updates for the persona ID of every record in
 * FriendsDatabase, then reports Success without waiting for any reply.
 */
using System.Collections.Generic;
using IxlaRia;
using strange.extensions.command.impl;

namespace NimbleCommands
{
	public class NimbleFriendPresenceResubscribeSignal : strange.extensions.signal.impl.Signal<NimbleCommandDelegate> { }
	
	public class NimbleFriendPresenceResubscribeCommand : NimbleCommand
	{
		[Inject]
		public IxlaRiaWrapper IxlaRiaWrapper { private get; set; }
		
		[Inject]
		public FriendsDatabase FriendsDatabase { private get; set; }

		public override void Execute()
		{
			ResubscribeToFriendsPresence();
		}
	
		void ResubscribeToFriendsPresence()
		{
			List<string> personaIDs = new List<string>();
			List<FriendRecord> friends = FriendsDatabase.FriendRecords;
			foreach(FriendRecord record in friends)
			{
				personaIDs.Add(record.PersonaId);
			}
			
			// The call is made even when the database is empty, in which case the list passed is
			// empty.
			IxlaRiaWrapper.NimblePresence.SubscribeToUserPresenceUpdates(personaIDs);

			NimbleCommandDelegate.Invoke(NimbleCommandStatus.Success);
		}
	}
}
