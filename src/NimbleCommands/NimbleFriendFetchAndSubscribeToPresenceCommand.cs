/*
 * Fetches up to MaxFriendsAllowed friends from index 0, syncs them into FriendsDatabase and
 * subscribes to presence for those the database then holds. While UpdateRecords runs, FriendAdded
 * and FriendRemoved listen to the database signals, so added records are dispatched as presence
 * updates and removed ones are unsubscribed and dispatched on FriendRemoveSignal. On success it
 * refreshes the debug friends display, dispatches OnAnonymousFriendsFetchedSignal and reports
 * Success; an error reports Fail.
 */
using System.Collections.Generic;
using IxlaRia;
using strange.extensions.command.impl;

namespace NimbleCommands
{
	public class NimbleFriendFetchAndSubscribeToPresenceSignal : strange.extensions.signal.impl.Signal<NimbleCommandDelegate> { }
	
	public class NimbleFriendFetchAndSubscribeToPresenceCommand : NimbleCommand
	{
		[Inject]
		public IxlaRiaWrapper IxlaRiaWrapper { private get; set; }
		
		[Inject]
		public IIxlaRiaConfig IxlaRiaConfig { private get; set; }
		
		[Inject]
		public FriendsDatabase FriendsDatabase { private get; set; }

		[Inject]
		public OnAnonymousFriendsFetchedSignal OnAnonymousFriendsFetchedSignal { private get; set; }

		[Inject]
		public OnFriendPresenceUpdatedSignal FriendPresenceUpdatedSignal { private get; set; }
		
		[Inject]
		public FriendRemoveSignal FriendRemoveSignal { private get; set; }
		
		public override void Execute()
		{
			FetchFriendsList(0, IxlaRiaConfig.GetInt(GeneralConfigKey.MaxFriendsAllowed));
		}
		
		public void FetchFriendsList(int startIndex, int count)
		{
			IxlaRiaWrapper.NimbleFriends.FetchFriendListWithDisplayNames(startIndex, count, FetchFriendsCallback);
		}
		
		void FetchFriendsCallback(int startIndex, int count, int totalCount, NimbleBridge_FriendsUser[] users, NimbleBridge_Error response)
		{
			if (NimbleErrorUtilities.IsSuccess(response))
			{
				// Counts the users returned by this call, not totalCount.
				IxlaRiaUser.StaticInGameFriendsCount = users.Length;
				if (FriendsDatabase != null)
				{
					FriendsDatabase.FriendAddedSignal.AddListener(FriendAdded);
					FriendsDatabase.FriendRemovedSignal.AddListener(FriendRemoved);
					// The listeners are attached just before this call, so only the changes this
					// sync makes are forwarded.
					FriendsDatabase.UpdateRecords(users, true);
				}
				
				List<string> personaIDs = new List<string>();
				for(int i = 0; i < users.Length; i++)
				{
					// Only users whose ID is a key in the database after the sync get subscribed.
					if(FriendsDatabase.IsKeyPresentInFriendsMap(users[i].UserId))
					{
						personaIDs.Add(users[i].UserId);
					}
				}
				
				// Debug builds only: clears the cheat manager's friends-status entries when that
				// singleton exists.
				if(UnityEngine.Debug.isDebugBuild && SingletonMonoBehaviour<Carrot.CarrotCheatManager>.Exists)
				{
					SingletonMonoBehaviour<Carrot.CarrotCheatManager>.Instance.RemoveAll("Friends Status");
				}
				
				if (FriendsDatabase != null)
				{
					FriendsDatabase.FriendAddedSignal.RemoveListener(FriendAdded);
					FriendsDatabase.FriendRemovedSignal.RemoveListener(FriendRemoved);
				}
				
				if (personaIDs.Count > 0)
				{
					IxlaRiaWrapper.NimblePresence.SubscribeToUserPresenceUpdates(personaIDs);
				}

				IxlaRiaWrapper.Cheat_UpdateFriendsDisplay();
					
				OnAnonymousFriendsFetchedSignal.Dispatch();
					
				NimbleCommandDelegate.Invoke(NimbleCommandStatus.Success);
			}
			else
			{
				NimbleCommandDelegate.Invoke(NimbleCommandStatus.Fail);
			}
		}
		
		void FriendAdded(FriendRecord record)
		{
			FriendPresenceUpdatedSignal.Dispatch(record);
		}
		
		void FriendRemoved(FriendRecord record)
		{
			IxlaRiaWrapper.NimblePresence.UnsubscribeToUserPresenceUpdates(new System.Collections.Generic.List<string>(){record.PersonaId});
			FriendRemoveSignal.Dispatch(record);
		}
	}
}
