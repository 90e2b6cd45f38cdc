/*
 * Removes a friend locally first, by unsubscribing from the friend's presence and dropping the
 * FriendsDatabase record, then remotely through NimbleFriends. With TestFriendship set, the
 * friendship is checked first and the delete is sent only if the service confirms it.
 */
using IxlaRia;
using strange.extensions.command.impl;

namespace NimbleCommands
{
	public class NimbleFriendDeleteSignal : strange.extensions.signal.impl.Signal<string, bool, NimbleCommandDelegate> { }
	
	public class NimbleFriendDeleteCommand : NimbleCommand
	{
		[Inject]
		public string FriendUserId { private get; set; }
		
		/// <summary>
		/// When true, DeleteFriend routes through CheckFriendship instead of deleting directly.
		/// </summary>
		[Inject]
		public bool TestFriendship { private get; set; }
		
		[Inject]
		public IxlaRiaWrapper IxlaRiaWrapper { private get; set; }
		
		[Inject]
		public FriendsDatabase FriendsDatabase { private get; set; }
		
		public override void Execute()
		{
			// Local removal comes first and is not undone if Nexus is not ready or the remote
			// delete fails.
			DeleteFriendFromDatabaseAndUnsubscribe();
			DeleteFriend();
		}
		
		void DeleteFriendFromDatabaseAndUnsubscribe()
		{
			if (FriendsDatabase != null)
			{
				FriendRecord record = FriendsDatabase.GetRecordForPersonaId(FriendUserId);
				if (record != null)
				{
					IxlaRiaWrapper.NimblePresence.UnsubscribeToUserPresenceUpdates(new System.Collections.Generic.List<string>(){record.PersonaId});
					FriendsDatabase.Remove(record);
				}
			}
		}
		
		void DeleteFriend()
		{
			if (!IxlaRiaWrapper.NimbleNexus.IsReady)
			{
				NimbleCommandDelegate.Invoke(NimbleCommandStatus.FailNimbleNotReady);
			}
			else if(!TestFriendship)
			{
            	IxlaRiaWrapper.NimbleFriends.DeleteFriend(FriendUserId, DeleteFriendCallback);
			}
			else
			{
				IxlaRiaWrapper.NimbleFriends.CheckFriendship(FriendUserId, CheckFriendshipCallback);
			}
		}
		
		/// <summary>
		/// Nexus readiness is checked again when the reply arrives; if any of the three conditions
		/// fails, the command reports Fail.
		/// </summary>
		void CheckFriendshipCallback(bool isFriend, NimbleBridge_Error response)
		{
			if (IxlaRiaWrapper.NimbleNexus.IsReady && isFriend && NimbleErrorUtilities.IsSuccess(response))
			{
				IxlaRiaWrapper.NimbleFriends.DeleteFriend(FriendUserId, DeleteFriendCallback);
			}
			else
			{
				NimbleCommandDelegate.Invoke(NimbleCommandStatus.Fail);
			}
		}
		
		void DeleteFriendCallback(NimbleBridge_Error response)
		{
			if (!NimbleErrorUtilities.IsSuccess(response))
			{
				NimbleCommandDelegate.Invoke(NimbleCommandStatus.Fail);
			}
			else
			{
				NimbleCommandDelegate.Invoke(NimbleCommandStatus.Success);
			}
		}
	}
}
