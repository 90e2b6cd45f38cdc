/*
 * Builds the Facebook friend list in pages of 25, maps those Facebook IDs to Nexus personas and
 * registers the new ones as friends. The public RequestFriendsInfo resets the per-run state and
 * requests page 0. FBFriendsIDsCallback collects each page and requests the next one while the
 * response carries a paging.next link. When paging ends, RequestPersonaForFriends sends every
 * collected ID to Nexus, waiting on NimbleNexusReadySignal if Nexus is not ready.
 * FBFriendsPersonasCallback fills the persona-to-name map, adds unseen personas to FriendsDatabase
 * and IxlaRiaFriends, starts image downloads and presence subscriptions, then signals completion.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;
using IxlaRia;
using strange.extensions.signal.impl;
using strange.extensions.command.impl;

namespace NimbleCommands
{
	public class NimbleFacebookRequestFriendsInfoCommand : NimbleCommand
	{	
		[Inject]
		public IxlaRiaWrapper IxlaRiaWrapper { private get; set; }
		
		[Inject]
		public IIxlaRiaConfig IxlaRiaConfig { private get; set; }
		
		[Inject]
		public FriendsDatabase FriendsDatabase { private get; set; }
		
		[Inject]
		public NimbleNexusReadySignal NimbleNexusReadySignal { private get; set; }
		
		[Inject]
		public DownloadAndCacheImageDataSignal DownloadAndCacheImageDataSignal { private get; set; }
		
		[Inject]
		public OnFacebookFriendsFetchedSignal OnFacebookFriendsFetchedSignal { private get; set; }
		
		[Inject]
		public OnFriendPresenceUpdatedSignal FriendPresenceUpdatedSignal { private get; set; }

		/// <summary>
		/// Facebook IDs from every page fetched in the current run, sent as one set to the persona
		/// lookup.
		/// </summary>
		private HashSet<string> friendsFacebookIDs;
		/// <summary>
		/// Maps each Facebook ID to the friend built from its page entry; that friend's persona ID
		/// is filled in once a persona is found.
		/// </summary>
		private Dictionary<string, IxlaRiaFriend> FBIDToFBInfoMap;
		/// <summary>
		/// Index of the next page to request; it is also the page that is retried when Nexus
		/// becomes ready after a failed request.
		/// </summary>
		private int currentPageOffset = 0;

		public override void Execute()
		{
			RequestFriendsInfo();
		}

		public void RequestFriendsInfo()
		{
			// Without a Facebook login the command fails at once and no state is reset.
			if (NimbleFacebookWrapper.isLoggedIn)
			{
				friendsFacebookIDs = new HashSet<string>();
				FBIDToFBInfoMap = new Dictionary<string, IxlaRiaFriend>();
				currentPageOffset = 0;
				RequestFriendsInfo(0);
			}
			else
			{
				NimbleCommandDelegate.Invoke(NimbleCommandStatus.Fail);
			}
		}
		
		void RequestFriendsInfo(int pageOffset)
		{			
			RequestFriendsInfo(pageOffset, FBFriendsIDsCallback);
		}
				
		/// <summary>
		/// The offset is counted in friends, not pages: pageOffset 2 gives offset 50 with limit 25.
		/// </summary>
		protected virtual void RequestFriendsInfo(int pageOffset, NimbleBridge_Facebook2.RequestCallback callback)
		{			
			const int	pageSize = 25;
			int fromIndex = pageOffset * pageSize;
			Dictionary<string, string> args = new Dictionary<string, string>() {{"fields", "id,name,picture"},
																		{"limit", pageSize.ToString()},
																		{"offset", fromIndex.ToString()}};																			
			IxlaRiaWrapper.NimbleFacebook.RequestFriendsInfo(args, callback);
		}
		
		protected void FBFriendsIDsCallback(JSONNode data, NimbleBridge_Error response)
		{
			//parse JSON for friends' fb ids 
			if (!NimbleErrorUtilities.IsSuccess(response))
			{
				if (!(IxlaRiaWrapper.NimbleNexus.IsReady))
				{
					// A failure while Nexus is not ready is retried: the same page is requested
					// once more when the ready signal fires, and pages already collected are kept.
					NimbleNexusReadySignal.AddOnce(() => RequestFriendsInfo(currentPageOffset));
				}
				else
				{
					NimbleCommandDelegate.Invoke(NimbleCommandStatus.Fail);
				}
				return;
			}
			
            JSONArray friendsJSONArray = data["data"].AsArray;
			
            // A response without a data array ends the whole run as Fail, and earlier pages are
            // not used.
            if (friendsJSONArray == null)
            {
                NimbleCommandDelegate.Invoke(NimbleCommandStatus.Fail);
                return;
            }
			
            JSONNode friendsCountNode = data["summary"]["total_count"];
			
            foreach (JSONNode friendNode in friendsJSONArray.Childs)
            {
                string friendID = friendNode["id"].Value;
                string friendName = friendNode["name"].Value;
                string friendPicURL = friendNode["picture"]["data"]["url"].Value;
				
				friendsFacebookIDs.Add(friendID);
                // The HashSet ignores a repeated ID but Dictionary.Add throws on one, so each
                // Facebook ID must appear only once across all pages.
                FBIDToFBInfoMap.Add(friendID, new IxlaRiaFriend(string.Empty, friendName, friendPicURL));
            }
			
			// The offset is incremented before the paging check, so the next request, and any
			// later ready-retry, targets the following page.
			currentPageOffset++;
			
            var paging = data["paging"].AsObject;
            // A missing paging object or an empty next link means the last page has been reached.
            if (paging != null && !String.IsNullOrEmpty(paging["next"].Value))
            {
                RequestFriendsInfo(currentPageOffset);
            }
            else
            {
                OnFetchFBFriendsComplete(friendsCountNode);
            }
		}
		
		void OnFetchFBFriendsComplete(string totalFBFriendsCount)
		{
			// The lookup is deferred until Nexus is ready; AddOnce ties one ready event to one
			// lookup.
			if (IxlaRiaWrapper.NimbleNexus.IsReady)
			{
				RequestPersonaForFriends();			
			}
			else
			{
				NimbleNexusReadySignal.AddOnce(() => RequestPersonaForFriends());			
			}
		}
		
		void RequestPersonaForFriends()
		{
			IxlaRiaWrapper.NimbleNexus.RequestPersonaForFriends(IxlaRiaConfig.Get(GeneralConfigKey.NimbleAuthenticatorFacebook), friendsFacebookIDs, FBFriendsPersonasCallback);
		}
		
		void FBFriendsPersonasCallback(Dictionary<string, NimbleBridge_NexusPersona> personaMap, NimbleBridge_Error response)
		{
			// Readiness is rechecked before the error: if Nexus is not ready, the whole persona
			// lookup is repeated on the next ready event.
			if (!IxlaRiaWrapper.NimbleNexus.IsReady)
			{
				NimbleNexusReadySignal.AddOnce(() => RequestPersonaForFriends());
				return;
			}
			
			if (!NimbleErrorUtilities.IsSuccess(response))
			{
				NimbleCommandDelegate.Invoke(NimbleCommandStatus.Fail);
				return;
			}
			
			// Names are kept only for Facebook IDs fetched in this run, keyed by Facebook ID.
			Dictionary<string, string> friendsNameMap = new Dictionary<string, string>();
			foreach(KeyValuePair<string, NimbleBridge_NexusPersona> kvp in personaMap)
			{
				if (FBIDToFBInfoMap.ContainsKey(kvp.Key))
				{
					friendsNameMap.Add(kvp.Key, FBIDToFBInfoMap[kvp.Key].Name);
				}
			}

			// Collects persona IDs not yet in the database; only these get presence subscriptions.
			List<string> personaIDs = new List<string>();
			
			//go through each persona and create an IxlaRiaFriend record
			FriendsDatabase.FriendAddedSignal.AddListener(FriendAdded);
			
			// The static map is replaced on each run. Every Facebook ID Nexus returns must be one
			// fetched in this run, because friendsNameMap is indexed directly. FriendAdded listens
			// only during this loop, so each record the database reports as added is forwarded as
			// a presence update.
			IxlaRiaUser.StaticPersonaIDToFBNameMap = new Dictionary<string, string>();
			foreach(KeyValuePair<string, NimbleBridge_NexusPersona> kvp in personaMap)
			{
				IxlaRiaUser.StaticPersonaIDToFBNameMap.Add(kvp.Value.personaId, friendsNameMap[kvp.Key]);
				
				if (FriendsDatabase != null)
				{
					// Only personas new to the database are recorded in IxlaRiaFriends and get an
					// image download; existing ones still reach Add below.
					if(!FriendsDatabase.IsKeyPresentInFriendsMap(kvp.Value.personaId))
					{
						personaIDs.Add(kvp.Value.personaId);

						FBIDToFBInfoMap[kvp.Key].PersonaID = kvp.Value.personaId;
						
						IxlaRiaFriends.Friends.Add(FBIDToFBInfoMap[kvp.Key]);
	
						DownloadAndCacheImageDataSignal.Dispatch(kvp.Value.personaId, FBIDToFBInfoMap[kvp.Key]);
					}
					FriendsDatabase.Add(kvp.Value, false);
				}
			}
			
			if (personaIDs.Count > 0)
			{
				IxlaRiaWrapper.NimblePresence.SubscribeToUserPresenceUpdates(personaIDs);
			}
			
			// The listener is removed before the completion signals, so later database additions
			// are not forwarded by this command.
			FriendsDatabase.FriendAddedSignal.RemoveListener(FriendAdded);
			OnFacebookFriendsFetchedSignal.Dispatch();
			NimbleCommandDelegate.Invoke(NimbleCommandStatus.Success);
		}
		
		void FriendAdded(FriendRecord record)
		{
			FriendPresenceUpdatedSignal.Dispatch(record);
		}
	}
}
