/*
 * Coordinates three friend lists (invitations, online, offline) and a login upsell panel. Each add
 * or remove goes to the matching list and, outside bulk mode, refreshes that list at once. The
 * refresh shows the list only when it is non-empty, updates the upsell's no-friends state, then
 * sorts, limits and recounts. BeginBulkChange defers these refreshes until EndBulkChange, which
 * refreshes all three lists once.
 */
using UnityEngine;
using strange.extensions.mediation.impl;

namespace IxlaRia
{
	/// <summary>
	/// Parent container for invited, online, and offline friends lists,
	/// also contains the header for the list (add friends, search, etc)
	/// </summary>
	public class FriendsMenuView : ScreenView
	{
		[SerializeField]
		public FriendsListView InvitationsListView;

		[SerializeField]
		public FriendsListView OnlineListView;

		[SerializeField]
		public FriendsListView OfflineListView;

		[SerializeField]
		public LoginUpsellView LoginUpsellView;
		
		[SerializeField]
		public SortComparerBase OnlineComparer;

		[SerializeField]
		public SortComparerBase OfflineComparer;

		[SerializeField]
		public SortComparerBase InvitationComparer;

		/// <summary>
		/// When true, add and remove calls store entries without refreshing order, visibility or
		/// counts.
		/// </summary>
		private bool BulkChangeMode;

        public FriendsMenuView() { }

		protected override void Awake()
		{
			base.Awake();

			InvitationsListView.SetSortComparer(InvitationComparer);
			OnlineListView.SetSortComparer(OnlineComparer);
			OfflineListView.SetSortComparer(OfflineComparer);

			// Lists start hidden and are shown by the empty check once they hold entries.
			InvitationsListView.SetVisibility(false);
			OnlineListView.SetVisibility(false);
			OfflineListView.SetVisibility(false);

			//Set entry limits to typical size data.
			InvitationsListView.EntryLimit = 10;
			// These limits apply only after SetEntryLimitEnabled turns limiting on, since
			// UseEntryLimit starts false.
			OnlineListView.EntryLimit = 50;
			OfflineListView.EntryLimit = 25;
		}
		
		public void SetLocalizer(ILocalizer localizer)
		{
			InvitationsListView.SetLocalizer(localizer);
			OnlineListView.SetLocalizer(localizer);
			OfflineListView.SetLocalizer(localizer);
		}
			
		public void SetEntryLimitEnabled(bool enabled)
		{
			InvitationsListView.UseEntryLimit = enabled;
			OnlineListView.UseEntryLimit = enabled;
			OfflineListView.UseEntryLimit = enabled;
		}

		public void BeginBulkChange()
		{
			BulkChangeMode = true;
		}

		public void EndBulkChange()
		{
			BulkChangeMode = false;
			// All three lists are refreshed, even if only one changed during bulk mode.
			UpdateListViewAfterChange(OnlineListView);
			UpdateListViewAfterChange(OfflineListView);
			UpdateListViewAfterChange(InvitationsListView);
		}

		private void UpdateListViewAfterChange(FriendsListView listView)
		{
			CheckAndUpdateVisibilityForEmpty(listView);

			listView.EntriesUpdated();
		}


		private void CheckAndUpdateVisibilityForEmpty(FriendsListView view)
		{
			view.SetVisibility(!view.IsListEmpty());
			// This runs on every list refresh, so after EndBulkChange the last of the three calls
			// reflects every list.
			SetFriendsStatus();
		}
		
		public void SetCoppaStatus(bool isCoppaCompliant)
		{
			LoginUpsellView.SetCoppaStatus(isCoppaCompliant);
		}

		public void SetFriendsStatus()
		{
			// The no-friends state is true only when all three lists are empty, so a pending
			// invitation alone counts as having friends.
			bool hasNoFriends = InvitationsListView.IsListEmpty() && OnlineListView.IsListEmpty() && OfflineListView.IsListEmpty();
			LoginUpsellView.SetNoFriends(hasNoFriends);
		}

		public void AddInvitation(FriendRecord entry, View entryView)
		{
			InvitationsListView.AddEntry(entry, entryView);
			if(!BulkChangeMode)
			{
				UpdateListViewAfterChange(InvitationsListView);
			}
		}

		public void RemoveInvitation(string personaId)
		{
			InvitationsListView.RemoveEntry(personaId);
			if(!BulkChangeMode)
			{
				UpdateListViewAfterChange(InvitationsListView);
			}
		}

		public void AddOnlineFriend(FriendRecord entry, View entryView)
		{
			OnlineListView.AddEntry(entry, entryView);
			if(!BulkChangeMode)
			{
				UpdateListViewAfterChange(OnlineListView);
			}
		}

		public FriendEntryView GetOnlineFriendView(string personaId)
		{
			// This returns null both for an unknown id and for a row that is not a
			// FriendEntryView.
			return OnlineListView.GetView(personaId) as FriendEntryView;
		}

		public void RemoveOnlineFriend(string personaId)
		{
			OnlineListView.RemoveEntry(personaId);
			if(!BulkChangeMode)
			{
				UpdateListViewAfterChange(OnlineListView);
			}
		}

		public void AddOfflineFriend(FriendRecord entry, View entryView)
		{
			OfflineListView.AddEntry(entry, entryView);
			if(!BulkChangeMode)
			{
				UpdateListViewAfterChange(OfflineListView);
			}
		}

		public FriendEntryView GetOfflineFriendView(string personaId)
		{
			return OfflineListView.GetView(personaId) as FriendEntryView;
		}

		public void RemoveOfflineFriend(string personaId)
		{
			OfflineListView.RemoveEntry(personaId);
			if(!BulkChangeMode)
			{
				UpdateListViewAfterChange(OfflineListView);
			}
		}

		public void EntriesUpdated()
		{
			// Unlike EndBulkChange, this re-sorts and recounts but does not update list visibility
			// or the upsell state.
			InvitationsListView.EntriesUpdated();
			OnlineListView.EntriesUpdated();
			OfflineListView.EntriesUpdated();
		}

		/// <summary>
		/// Get the parent object for invitation entries
		/// </summary>
		public GameObject GetInvitationViewParent()
		{
			return InvitationsListView.gameObject;
		}

		/// <summary>
		/// Get the parent object for online friend entries
		/// </summary>
		public GameObject GetOnlineListViewParent()
		{
			return OnlineListView.gameObject;
		}

		/// <summary>
		/// Get the parent object for offline friend entries
		/// </summary>
		public GameObject GetOfflineListViewParent()
		{
			return OfflineListView.gameObject;
		}
	   
		/// <summary>
		/// Clear all entries and child views
		/// </summary>
		public void Clear()
		{
			// Rows in every list are destroyed, but list visibility and the upsell state are left
			// as they were.
			InvitationsListView.Clear();
			OnlineListView.Clear();
			OfflineListView.Clear();
		}
	}
}
