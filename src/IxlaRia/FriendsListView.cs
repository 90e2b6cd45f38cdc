/*
 * Maintains one section of friend rows with two structures: a list of records in comparer order,
 * and a map from persona id to the row view. Both are created on the first AddEntry and reset to
 * null when cleared. EntriesUpdated sorts the list, reorders the rows' sibling indices to match,
 * hides rows past the entry limit when limiting is on, and writes the localized count.
 */
using UnityEngine;
using System.Collections.Generic;
using strange.extensions.mediation.impl;

namespace IxlaRia
{
	/// <summary>
	/// View for a list of all registered friends.
	/// </summary>
	public class FriendsListView : View
	{
		[SerializeField]
		public GameObject TitleBar;

		[SerializeField]
		public TMPro.TextMeshProUGUI CountText;

		private List<FriendRecord> EntryList;
		private Dictionary<string, View> EntryViews;
		private IComparer<FriendRecord> Comparer;

		private ILocalizer Localizer;

		private bool useEntryLimit = false;
		private int entryLimit = 25;

		private void UpdateFriendsCount()
		{
			// The count shows "0" when the list or the localizer is missing.
			var count = "0";

			if(EntryList != null && Localizer != null)
			{
				count = Localizer.GetLocalizedNumber(EntryList.Count);
			}

			if(CountText != null)
			{
				CountText.text = count;
			}
		}

		public int EntryLimit
		{
			get
			{
				return entryLimit;
			}
			set
			{
				entryLimit = value;
			}
		}

		public bool UseEntryLimit
		{
			get
			{
				return useEntryLimit;
			}
			set
			{
				useEntryLimit = value;
				// Turning the limit on or off takes effect immediately, using the rows' current
				// sibling order.
				EnforceEntryLimit();
			}
		}

		public void SetSortComparer(IComparer<FriendRecord> comparer)
		{
			Comparer = comparer;
		}

		public void SetLocalizer(ILocalizer localizer)
		{
			Localizer = localizer;
		}

		public void SetVisibility(bool visible)
		{
			if(gameObject.activeSelf && !visible)
			{
				gameObject.SetActive(false);
			}
			else if(!gameObject.activeSelf && visible)
			{
				gameObject.SetActive(true);
			}
		}

		public void AddEntry(FriendRecord friendData, View entryView)
		{
			if(EntryList == null)
			{
				EntryList = new List<FriendRecord>();
			}

			// remove matching entries if they exist
			EntryList.Remove(friendData);
			// The matching record is removed first (by record equality), so re-adding a record
			// does not duplicate it. The map entry for the same PersonaId is replaced outright.
			EntryList.Add(friendData);

			if(EntryViews == null)
			{
				EntryViews = new Dictionary<string, View>();
			}

			if(EntryViews.ContainsKey(friendData.PersonaId))
			{
				EntryViews.Remove(friendData.PersonaId);
			}

			EntryViews.Add(friendData.PersonaId, entryView);
		}

		public void EntriesUpdated()
		{
			SortEntries();
			// Limiting reads sibling indices, so it must run after SortEntries has set them.
			EnforceEntryLimit();
			UpdateFriendsCount();
		}

		private void EnforceEntryLimit()
		{
			if(EntryList != null)
			{
				for(int entryIndex = 0; entryIndex < EntryList.Count; ++entryIndex)
				{
					var entryView = EntryViews[EntryList[entryIndex].PersonaId];
					// Visibility depends on the row's sibling index, not on its list position, so
					// it follows whatever order SortEntries last applied.
					entryView.gameObject.SetActive(!UseEntryLimit || entryView.transform.GetSiblingIndex() < EntryLimit);
				}
			}

		}

		public void SortEntries()
		{
			if(Comparer != null && EntryList != null)
			{
				EntryList.Sort(Comparer);

				// update sibling index for each item
				for(int entryIndex = 0; entryIndex < EntryList.Count; ++entryIndex)
				{
					// Every record in EntryList must have a view under its PersonaId, which
					// AddEntry maintains. Otherwise the dictionary lookup throws.
					var entryView = EntryViews[EntryList[entryIndex].PersonaId];
					if(entryView != null)
					{
						// because TitleBar is DontDestroyOnLoad, we assume it stays at id = 0
						entryView.gameObject.transform.SetSiblingIndex(entryIndex + 1);
					}
				}
			}

		}

		public View GetView(string personaId)
		{
			View view = null;
			if(EntryViews != null)
			{
				// An unknown id, or a list that was never filled, yields null.
				EntryViews.TryGetValue(personaId, out view);
			}

			return view;
		}

		public void RemoveEntry(string personaId)
		{
			if(EntryList == null)
			{
				return;
			}
			RemoveByPersonaId(personaId);
		}

		public bool IsListEmpty()
		{
			return (EntryList == null || EntryList.Count == 0);
		}

		private void RemoveByPersonaId(string personaId)
		{
			if(EntryList == null)
			{
				return;
			}

			for(int entryIndex = 0; entryIndex < EntryList.Count; ++entryIndex)
			{
				if(EntryList[entryIndex].PersonaId == personaId)
				{
					// Removing the first match destroys the row's object and deletes both the map
					// and list entries before returning.
					Destroy(EntryViews[personaId].gameObject);
					EntryViews.Remove(personaId);
					EntryList.RemoveAt(entryIndex);
					return;
				}
			}
		}

		protected override void OnDestroy()
		{
			ClearEntries();
			base.OnDestroy();
		}

		/// <summary>
		/// Clear the list and all associated entries
		/// </summary>
		public void Clear()
		{
			if(EntryViews != null)
			{
				foreach(var entryView in EntryViews)
				{
					// Rows are destroyed here. ClearEntries, also used by OnDestroy, only drops
					// the references.
					Destroy(entryView.Value.gameObject);
				}
			}
			ClearEntries();
		}

		private void ClearEntries()
		{
			if (EntryList != null)
			{
				EntryList.Clear();
				EntryList = null;
			}

			if (EntryViews != null)
			{
				EntryViews.Clear();
				EntryViews = null;
			}
		}
	}
}
