/*
 * Builds the friends menu screen and keeps it in step with friend and invitation data. Opening the
 * menu first finds records whose display name has the configured default length and requests
 * persona details for them. It writes the returned names into the databases, then loads
 * FriendsMenuView and fills it with invitations and online or offline friend entries. Friend,
 * presence, invitation and unread-message signals then update the view. Each handler returns early
 * while View is null, which is its state after the close button fires.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace IxlaRia
{
	public class FriendsMenuController
	{
		/// <summary>
		/// Set by LoadFriendsUI and cleared by the close-button callback. A null value means the
		/// menu is not loaded.
		/// </summary>
		private FriendsMenuView View;

		/// <summary>
		/// These are static, so they keep counting across instances. Their values become persona
		/// ids such as "1" and "2".
		/// </summary>
		private static int counter = 0;
		private static int deleteCounter = 0;

		/// <summary>
		/// Passed to the view on each load and flipped by CheatToggleTruncateFriendEntries.
		/// </summary>
		public bool UseEntryLimit = true;
		
		[Inject]
		public IScreenLoader ScreenLoader { get; set; }

		[Inject]
		public IxlaRiaUser IxlaRiaUser { get; set; }

		[Inject]
		public IxlaRiaTelemetryModel IxlaRiaTelemetryModel { get; set; }

		[Inject]
		public FriendRemoveSignal FriendRemoveSignal { get; set; }

		[Inject]
		public OnFriendInviteReceivedSignal FriendInviteReceivedSignal { get; set; }

		[Inject]
		public OnFriendAcceptedInviteSignal FriendInviteAcceptedSignal { get; set; }

		[Inject]
		public FriendCameOnlineSignal FriendCameOnlineSignal { get; set; }

		[Inject]
		public FriendWentOfflineSignal FriendWentOfflineSignal { get; set; }

		[Inject]
		public FriendAddInvitationSignal FriendAddInvitationSignal { get; set; }

		[Inject]
		public FriendInviteAcceptedNotificationSignal FriendInviteAcceptedNotificationSignal { get; set; }

		[Inject]
		public FriendInviteDeclinedNotificationSignal FriendInviteDeclinedNotificationSignal { get; set; }

		[Inject]
		public ForceUpdateFriendsAndInvitations ForceUpdateFriendsAndInvitations { get; set; }

		[Inject]
		public OnUnreadMessageCountChangedNotificationSignal OnUnreadMessageCountChangedNotificationSignal { get; set; }

		[Inject]
		public ILocalizer Localizer { get; set; }
		
		[Inject]
		public IIxlaRiaConfig IxlaRiaConfig { private get; set; }

		[Inject]
		public IFriendRecordFactory FriendRecordFactory { get; set; }

		[Inject]
		public FriendsDatabase FriendsDatabase { private get; set; }

		[Inject]
		public InvitationsDatabase InvitationsDatabase { private get; set; }
		
		public void CreateFriendsMenu()
		{
			GetUpdatedDisplayNamesForFriendsIfNotSet();
		}

		private void GetUpdatedDisplayNamesForFriendsIfNotSet()
		{
			List<FriendRecord> friendsRecords = new List<FriendRecord>();
			// A HashSet, so a persona found in both databases is requested only once.
			HashSet<string> personaList = new HashSet<string>();
			if (InvitationsDatabase != null)
			{
				friendsRecords = new List<FriendRecord>(InvitationsDatabase.FriendRecords);
			}
			if (FriendsDatabase != null)
			{
				friendsRecords.AddRange(FriendsDatabase.FriendRecords);
			}
			foreach (var record in friendsRecords)
			{
				// A name exactly as long as the configured default is treated as not yet set. For
				// example, with a default of 10, a 10-character name is requested and a
				// 9-character one is not.
				if ( record.DisplayName.Length == IxlaRiaConfig.GetInt(GeneralConfigKey.NimbleDisplayNameDefaultLength))
				{
					personaList.Add(record.PersonaId);
				}
			}
			if (personaList.Count == 0)
			{
				LoadFriendsUI();
			}
			else
			{
				// The UI loads only in this callback, so nothing is shown until the persona
				// request answers.
				IxlaRiaWrapper.Instance.RequestPersonaForPersonaIds(personaList, OnFriendsInformationReceived);
			}
		}
		
		private void OnFriendsInformationReceived(Dictionary<string, NimbleBridge_NexusPersona> personaMap, NimbleBridge_Error response)
		{
			// On failure the names stay as they are but the UI still loads. Invitations are
			// checked first, so a persona in both databases has only its invitation record
			// renamed.
			if (NimbleErrorUtilities.IsSuccess(response))
			{
				foreach (KeyValuePair<string, NimbleBridge_NexusPersona> pair in personaMap)
				{
					if (InvitationsDatabase != null && InvitationsDatabase.GetRecordForPersonaId(pair.Key) != null)
					{
						InvitationsDatabase.GetRecordForPersonaId(pair.Key).DisplayName = pair.Value.displayName;
					}
					else if (FriendsDatabase != null && FriendsDatabase.GetRecordForPersonaId(pair.Key) != null)
					{
						FriendsDatabase.GetRecordForPersonaId(pair.Key).DisplayName = pair.Value.displayName;
					}
				}
			}
			LoadFriendsUI();
		}

		private void LoadFriendsUI()
		{
			// The ScreenLoader is supposed to create the view and add it to the screen. The view should add the
			// Mediator to itself. The view is also what gets destroyed by the screen loader when the screen
			// is supposed to go away.
			View = ScreenLoader.LoadScreenView<FriendsMenuView>(PrefabPathConfigKey.FriendsMenu);
			if (View != null)
			{
				View.SetLocalizer(Localizer);
				View.SetEntryLimitEnabled(UseEntryLimit);
				// Clearing View on close makes the next Show rebuild the menu through
				// CreateFriendsMenu.
				View.OnCloseButtonClickedSignal.AddOnce(() =>
				{
					View = null;
				});
			}

			AddViewUpdateListeners();

			// Fill in all of our invitations and friends
			if (View != null)
			{
				View.BeginBulkChange();
				PopulateInvitationsFromDatabase();
				PopulateFriendsFromDatabase();
				View.EndBulkChange();
			}
		}

		private void PopulateInvitationsFromDatabase()
		{
			if (View == null)
			{
				return;
			}

			if (InvitationsDatabase != null)
			{
				List<FriendRecord> invites = InvitationsDatabase.FriendRecords;
				for (int i = 0; i < invites.Count; ++i)
				{
					AddInvitation(invites[i]);
				}
			}
		}

		private void PopulateFriendsFromDatabase()
		{
			if (View == null)
			{
				return;
			}

			if (FriendsDatabase != null)
			{
				List<FriendRecord> friends = FriendsDatabase.FriendRecords;
				for (int i = 0; i < friends.Count; ++i)
				{
					// Startup placement reuses the same handlers that live presence signals call.
					if (!friends[i].PresenceStatus.IsOnline)
					{
						FriendWentOffline(friends[i]);
					}
					else
					{
						FriendCameOnline(friends[i]);
					}
				}
			}
		}

		public void Show(TelemetrySocialFeature telemetryOverride)
		{
			// If the menu is not loaded, loading starts and telemetry is set, with NO_FEATURE
			// becoming FRIENDS_LIST. Loading can wait on the persona request, so View may still be
			// null at the second check.
			if (View == null)
			{
				CreateFriendsMenu();
				IxlaRiaTelemetryModel.CurrentSocialFeature = (telemetryOverride == TelemetrySocialFeature.NO_FEATURE) ? TelemetrySocialFeature.FRIENDS_LIST : telemetryOverride;
			}

			if (View != null)
			{
				View.gameObject.SetActive(true);
				View.SetCoppaStatus(IxlaRiaUser.IsCoppaCompliant);
				View.SetFriendsStatus();
			}
		}

		public void Hide()
		{
			if (View != null)
			{
				View.gameObject.SetActive(false);
			}
		}

		public void ToggleVisibility(TelemetrySocialFeature telemetryOverride)
		{
			// activeSelf tells a hidden but loaded menu from a shown one. A hidden or unloaded
			// menu goes to Show.
			if (View != null && View.gameObject.activeSelf)
			{
				Hide();
			}
			else
			{
				Show(telemetryOverride);
			}
		}

		public void AddInvitation(FriendRecord entryData)
		{
			if (View == null)
			{
				return;
			}

			// The entry is created under the invitation parent and handed to the view even if
			// loading returned null.
			FriendInvitationEntryView entryView = ScreenLoader.LoadView<FriendInvitationEntryView>(PrefabPathConfigKey.FriendPendingListItem, View.GetInvitationViewParent());
			if (entryView != null)
			{
				entryView.Setup(entryData);
			}
			View.AddInvitation(entryData, entryView);
		}

		private void InviteAccepted(string personaId)
		{
			if (View == null)
			{
				return;
			}

			View.RemoveInvitation(personaId);
		}

		private void InviteDeclined(string personaId)
		{
			if (View == null)
			{
				return;
			}

			View.RemoveInvitation(personaId);
		}

		private void FriendCameOnline(FriendRecord entryData)
		{
			if (View == null)
			{
				return;
			}

			// Any offline entry is dropped first. An existing online entry is refreshed in place
			// instead of being recreated.
			View.RemoveOfflineFriend(entryData.PersonaId);
			FriendEntryView currentView = View.GetOnlineFriendView(entryData.PersonaId);
			if (currentView == null)
			{
				currentView = ScreenLoader.LoadView<FriendEntryView>(PrefabPathConfigKey.FriendListItem, View.GetOnlineListViewParent());
				SetupFriendEntryView(entryData, currentView);
				View.AddOnlineFriend(entryData, currentView);
			}
			else
			{
				UpdateFriendsEntryViewButtonStatus(entryData, currentView);
				View.EntriesUpdated();
			}
		}

		private void FriendWentOffline(FriendRecord entryData)
		{
			if (View == null)
			{
				return;
			}

			// Mirrors FriendCameOnline for the offline list.
			View.RemoveOnlineFriend(entryData.PersonaId);
			FriendEntryView currentView = View.GetOfflineFriendView(entryData.PersonaId);
			if (currentView == null)
			{
				currentView = ScreenLoader.LoadView<FriendEntryView>(PrefabPathConfigKey.FriendListItem, View.GetOfflineListViewParent());
				SetupFriendEntryView(entryData, currentView);
				View.AddOfflineFriend(entryData, currentView);
			}
			else
			{
				UpdateFriendsEntryViewButtonStatus(entryData, currentView);
				View.EntriesUpdated();
			}
		}

		private void SetupFriendEntryView(FriendRecord entryData, FriendEntryView entryView)
		{
			if (entryView != null)
			{
				entryView.Setup(entryData);
				UpdateFriendsEntryViewButtonStatus(entryData, entryView);
			}
		}

		private void OnFriendRemove(FriendRecord friend)
		{
			if (View == null)
			{
				return;
			}

			View.RemoveOnlineFriend(friend.PersonaId);
			View.RemoveOfflineFriend(friend.PersonaId);
		}
		
		private void OnUnreadMessageCountChanged()
		{
			if (View != null)
			{
				View.EntriesUpdated();
			}
		}

		private void UpdateFriendsEntryViewButtonStatus(FriendRecord entryData, FriendEntryView entryView)
		{
			// Anonymous friends get Edit and others get ChatDefault. When both this user and the
			// friend are COPPA compliant, presence overrides that, so an online anonymous friend
			// then shows ChatOnline.
			var currentState = entryData.IsAnonymousFriend ? FriendEntryView.ChatInterfaceState.Edit : FriendEntryView.ChatInterfaceState.ChatDefault;
			
			if ( IxlaRiaUser.IsCoppaCompliant && entryData.IsCoppaCompliant)
			{
				if ( entryData.PresenceStatus.IsOnline)
				{
					currentState = FriendEntryView.ChatInterfaceState.ChatOnline;
				}
				else
				{
					currentState = FriendEntryView.ChatInterfaceState.ChatOffline;
				}
			}
			entryView.SetChatInterfaceState(currentState);
			entryView.UpdateChallengeButton(entryData.PresenceStatus.Challengeable);
		}

		private void AddViewUpdateListeners()
		{
			FriendRemoveSignal.AddListener(OnFriendRemove);
			FriendCameOnlineSignal.AddListener(FriendCameOnline);
			FriendWentOfflineSignal.AddListener(FriendWentOffline);
			FriendAddInvitationSignal.AddListener(AddInvitation);
			FriendInviteAcceptedNotificationSignal.AddListener(InviteAccepted);
			FriendInviteDeclinedNotificationSignal.AddListener(InviteDeclined);
			ForceUpdateFriendsAndInvitations.AddListener(CheatForceUpdateFriendsAndInvitations);
			OnUnreadMessageCountChangedNotificationSignal.AddListener(OnUnreadMessageCountChanged);
		}

		private void RemoveViewUpdateListeners()
		{
			// The null checks let this run from the finalizer even if injection never happened.
			if (FriendRemoveSignal != null) FriendRemoveSignal.RemoveListener(OnFriendRemove);
			if (FriendCameOnlineSignal != null) FriendCameOnlineSignal.RemoveListener(FriendCameOnline);
			if (FriendWentOfflineSignal != null) FriendWentOfflineSignal.RemoveListener(FriendWentOffline);
			if (FriendAddInvitationSignal != null) FriendAddInvitationSignal.RemoveListener(AddInvitation);
			if (FriendInviteAcceptedNotificationSignal != null) FriendInviteAcceptedNotificationSignal.RemoveListener(InviteAccepted);
			if (FriendInviteDeclinedNotificationSignal != null) FriendInviteDeclinedNotificationSignal.RemoveListener(InviteDeclined);
			if (ForceUpdateFriendsAndInvitations != null) ForceUpdateFriendsAndInvitations.RemoveListener(CheatForceUpdateFriendsAndInvitations);
			if (OnUnreadMessageCountChangedNotificationSignal != null) OnUnreadMessageCountChangedNotificationSignal.RemoveListener(OnUnreadMessageCountChanged);            
		}

		/// <summary>
		/// Listeners are removed only when the garbage collector finalizes this instance.
		/// </summary>
		~FriendsMenuController()
		{
			RemoveViewUpdateListeners();
		}

		public void CheatAddInvitation()
		{
			counter++;
			FriendInviteReceivedSignal.Dispatch(FriendRecordFactory.GetNewFriendRecord("" + counter, GetFakeName()));
		}

		private string GetFakeName()
		{
			string ticks = DateTime.Now.Ticks.ToString();
			// Keeps the last five digits of the tick count, so ticks ending in 12345 give
			// name12345.
			return "name" + ticks.Substring(ticks.Length - 5, 5);
		}

		public void CheatDeleteInvitation()
		{
			deleteCounter++;
			// Removes id deleteCounter from all three lists, matching the ids CheatAddInvitation
			// issued in the same order.
			View.RemoveInvitation("" + deleteCounter);
			View.RemoveOnlineFriend("" + deleteCounter);
			View.RemoveOfflineFriend("" + deleteCounter);
		}

		public void CheatForceUpdateFriendsAndInvitations()
		{
			if (View == null)
			{
				return;
			}

			// Clears every entry and rebuilds from the databases, friends first and then
			// invitations.
			View.Clear();
			PopulateFriendsFromDatabase();
			PopulateInvitationsFromDatabase();
		}

		internal void CheatToggleTruncateFriendEntries()
		{
			UseEntryLimit = !UseEntryLimit;
			if (null != View)
			{
				View.SetEntryLimitEnabled(UseEntryLimit);
			}
		}
	}
}
