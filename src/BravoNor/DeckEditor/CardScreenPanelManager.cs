/*
 * Builds and manages the scrolling card collection: panels, headers, sub-headers and grids of
 * cards, each grid filed under a card location. Subclasses create the layout through the protected
 * Add/Create helpers. Those helpers fill lookup tables that later calls use to find a card's
 * group, the group's panel and the location's header. Adding a card records which group owns its
 * handle, and every handle-based call (focus, underlay toggle, remove) depends on that record.
 * Card taps, long presses and button taps from each group are re-dispatched as signals. A counter
 * raises OnAllPanelsUpdated once every panel has finalized its layout.
 */
namespace BravoNor.DeckEditor
{
	using System;
	using System.Collections.Generic;
	using Engine;
	using UI;
	using UnityEngine;
	using UnityEngine.UI;

	public class CardScreenPanelManager : MonoBehaviour
	{
		/// <summary>
		/// Per-faction look: the colour is applied to every image in CollectionImagesToColorize and
		/// the key is passed to the title bar.
		/// </summary>
		[Serializable]
		public struct CollectionSettings
		{
			public Color BackgroundColor;
			public string LabelLocalizationKey;
		}

		/// <summary>
		/// Fractions of a focused card's layout height kept as margin when scrolling to it; see
		/// FocusOnCard for how they combine.
		/// </summary>
		public float CardFocusBufferFraction = 0.1f;
		public float CardFocusExpandedBufferFraction = 1.8f;
		public CardCollectionPanelView CardCollectionPanelPrefab;
		public CardCollectionHeaderView HeaderPrefab;
		public CardCollectionHeaderView SubHeaderPrefab;

		public int Columns;
		public int ColumnSpacing;
		public int RowSpacing;
		public CollectionSettings PlantCollectionSettings;
		public CollectionSettings ZombieCollectionSettings;

		public Utilities.LocalizedTextSetter CollectionTitleBar;

		public strange.extensions.signal.impl.Signal OnFocusOnCardScrollStarted = new strange.extensions.signal.impl.Signal();
		public strange.extensions.signal.impl.Signal<FancyPanelItemHandle> OnCardTappedSignal = new strange.extensions.signal.impl.Signal<FancyPanelItemHandle>();
		public strange.extensions.signal.impl.Signal<FancyPanelItemHandle> OnCardLongPressSignal = new strange.extensions.signal.impl.Signal<FancyPanelItemHandle>();
		public strange.extensions.signal.impl.Signal<FancyPanelItemHandle, CollectionCardButtonUnderlayView.ButtonStyleType> OnCardButtonTappedSignal =
			new strange.extensions.signal.impl.Signal<FancyPanelItemHandle, CollectionCardButtonUnderlayView.ButtonStyleType>();
		public strange.extensions.signal.impl.Signal OnAllPanelsUpdated = new strange.extensions.signal.impl.Signal();

		public List<Image> CollectionImagesToColorize = new List<Image>();

		/// <summary>
		/// Counts panel finalize callbacks still expected in the current round;
		/// AddCardCollectionPanel increments it and OnCollectionPanelFinalized decrements and
		/// resets it.
		/// </summary>
		private int PanelsLeftToUpdate;

		protected readonly List<CardGroupView> CardGroups = new List<CardGroupView>();
		protected readonly List<CardCollectionPanelView> CardCollectionPanels = new List<CardCollectionPanelView>();
		/// <summary>
		/// A location has at most one header but may own several groups, listed in the order
		/// AddCardGroupToPanel created them.
		/// </summary>
		protected readonly Dictionary<CardLocation, CardCollectionHeaderView> CardLocationToHeader = new Dictionary<CardLocation, CardCollectionHeaderView>();
		protected readonly Dictionary<CardLocation, List<CardGroupView>> CardLocationToGroups = new Dictionary<CardLocation, List<CardGroupView>>();
		protected readonly Dictionary<CardGroupView, CardCollectionPanelView> CardGroupToOwningPanel = new Dictionary<CardGroupView, CardCollectionPanelView>();
		/// <summary>
		/// Filled only by AddCardToGroup; a handle missing here makes the handle-based lookups
		/// throw KeyNotFoundException.
		/// </summary>
		protected readonly Dictionary<FancyPanelItemHandle, CardGroupView> CardHandleToOwningGroup = new Dictionary<FancyPanelItemHandle, CardGroupView>();

		/// <summary>
		/// The card view that last received an underlay; CollapseAllButtonUnderlays does nothing
		/// until this is set.
		/// </summary>
		protected CollectionCardFrameView CurrentCardViewButtonUnderlayView;

		/// <summary>
		/// Hook for subclasses; the base does nothing with the pool.
		/// </summary>
		public virtual void SetupView(CollectionCardFrameViewPool viewPool)
		{
		}

		public void SetFaction(FactionType faction)
		{
			// Every faction other than Plants gets the zombie settings. OnSetFaction runs only
			// after the colours and title are applied.
			if (faction == FactionType.Plants)
			{
				ApplyCollectionPanelSettings(PlantCollectionSettings);
			}
			else
			{
				ApplyCollectionPanelSettings(ZombieCollectionSettings);
			}
			OnSetFaction(faction);
		}

		protected virtual void OnSetFaction(FactionType newFaction)
		{
		}

		/// <summary>
		/// Always uses the first group created for the location; the location must already have a
		/// group, or the null list from GetCardGroupViews throws.
		/// </summary>
		public FancyPanelItemHandle AddCardToLocation(int cardId, CollectionCardFrameViewConfiguration cardViewConfig, CardLocation location)
		{
			List<CardGroupView> groups = GetCardGroupViews(location);
			return AddCardToGroup(groups[0], cardId, cardViewConfig);
		}

		/// <summary>
		/// groupIndex counts groups in creation order for the location and must be within range.
		/// </summary>
		public FancyPanelItemHandle AddCardToLocation(int cardId, CollectionCardFrameViewConfiguration cardViewConfig, CardLocation location, int groupIndex)
		{
			List<CardGroupView> groups = GetCardGroupViews(location);
			return AddCardToGroup(groups[groupIndex], cardId, cardViewConfig);
		}

		/// <summary>
		/// Only the handle map is emptied; groups, panels, headers and location tables stay
		/// registered, so cards can be added again straight away.
		/// </summary>
		public void ClearAllCardViews()
		{
			CardHandleToOwningGroup.Clear();

			for (int i = 0; i < CardGroups.Count; i++)
			{
				CardGroups[i].ClearAllCardViews();
			}
		}

		/// <summary>
		/// Handles are collected before each group is cleared so the caller gets them back and they
		/// can be dropped from the owner map. A location with no groups returns an empty list.
		/// </summary>
		public List<FancyPanelItemHandle> ClearCardViews(CardLocation location)
		{
			List<FancyPanelItemHandle> removedCardHandles = new List<FancyPanelItemHandle>();
			List<CardGroupView> groups = CardLocationToGroups.ContainsKey(location) ? CardLocationToGroups[location] : null;

			if (groups != null)
			{
				for (int i = 0; i < groups.Count; i++)
				{
					removedCardHandles.AddRange(groups[i].GetAllCardHandles());
					groups[i].ClearAllCardViews();
				}
			}

			// Clear the dict (not sure it's necessary, but better safe than sorry)
			for (int i = 0; i < removedCardHandles.Count; i++)
			{
				CardHandleToOwningGroup.Remove(removedCardHandles[i]);
			}

			return removedCardHandles;
		}

		/// <summary>
		/// Throws if the handle was never added or was already cleared, since the owner lookup
		/// indexes the dictionary directly.
		/// </summary>
		public void RemoveCardView(FancyPanelItemHandle cardHandle)
		{
			CardGroupView group = GetCardGroupView(cardHandle);
			group.RemoveCard(cardHandle);
		}

		private FancyPanelItemHandle AddCardToGroup(CardGroupView groupView, int cardId, CollectionCardFrameViewConfiguration cardViewConfig)
		{
			FancyPanelItemHandle item = groupView.AddCard(cardViewConfig, cardId);
			CardHandleToOwningGroup[item] = groupView;
			return item;
		}

		/// <summary>
		/// Returns the live list, so callers that change it change the registration.
		/// </summary>
		public List<CardGroupView> GetCardGroupViews(CardLocation location)
		{
			if (CardLocationToGroups.ContainsKey(location))
			{
				return CardLocationToGroups[location];
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// The result follows the order in CardGroups (creation order), not the order of the
		/// requested locations.
		/// </summary>
		public List<CardGroupView> GetCardGroupViews(List<CardLocation> locations)
		{
			List<CardGroupView> groups = new List<CardGroupView>();
			for (int i = 0; i < CardGroups.Count; i++)
			{
				CardGroupView groupView = CardGroups[i];
				if (locations.Contains(GetLocationOfCardGroupView(groupView)))
				{
					groups.Add(groupView);
				}
			}

			return groups;
		}

		/// <summary>
		/// Linear search over locations; returns the first location whose list holds the group, or
		/// Invalid.
		/// </summary>
		private CardLocation GetLocationOfCardGroupView(CardGroupView cardGroupView)
		{
			foreach (KeyValuePair<CardLocation, List<CardGroupView>> kvp in CardLocationToGroups)
			{
				if (kvp.Value.Contains(cardGroupView))
				{
					return kvp.Key;
				}
			}

			return CardLocation.Invalid;
		}

		public CardGroupView GetCardGroupView(FancyPanelItemHandle cardHandle)
		{
			return CardHandleToOwningGroup[cardHandle];
		}

		/// <summary>
		/// Resolves handle → owning group → location by scanning each location's group list.
		/// </summary>
		public CardLocation GetCardLocation(FancyPanelItemHandle cardHandle)
		{
			CardGroupView group = GetCardGroupView(cardHandle);
			if (group == null)
			{
				return CardLocation.Invalid;
			}

			foreach (KeyValuePair<CardLocation, List<CardGroupView>> kvp in CardLocationToGroups)
			{
				CardLocation location = kvp.Key;
				List<CardGroupView> groups = kvp.Value;

				if (groups != null && groups.Contains(group))
				{
					return location;
				}
			}

			return CardLocation.Invalid;
		}

		public void SetHeaderCardCount(CardLocation location, string cardCountString)
		{
			CardCollectionHeaderView header = GetHeaderForLocation(location);
			if (header != null) header.SetCount(cardCountString);
		}

		/// <summary>
		/// The next visibility is read before CollapseAllButtonUnderlays hides everything, so
		/// tapping a card whose underlay is open closes it and tapping any other card opens its
		/// own. When opening, a new underlay is attached, the card is brought to the front and
		/// scrolled into view with room for the expanded underlay. A missing frame view only
		/// collapses the others.
		/// </summary>
		public void ToggleButtonUnderlay(CollectionCardButtonUnderlayView buttonUnderlayPrefab, FancyPanelItemHandle cardHandle)
		{
			CardGroupView group = CardHandleToOwningGroup[cardHandle];
			CollectionCardFrameView cardView = group.GetCardFrameView(cardHandle);
			bool nextUnderlayActiveValue = cardView == null || !cardView.GetButtonUnderlayVisibility();
			CollapseAllButtonUnderlays();
			if (cardView != null)
			{
				if (nextUnderlayActiveValue)
				{
					CollectionCardButtonUnderlayView underlayView = CollectionCardButtonUnderlayView.CreateButtonUnderlayView(buttonUnderlayPrefab);

					cardView.AttachButtonUnderlay(underlayView);
					CurrentCardViewButtonUnderlayView = cardView;
					group.PopCardToFront(cardHandle);

					FocusOnCard(cardHandle, true);
				}

				cardView.SetButtonUnderlayVisibility(nextUnderlayActiveValue);
				cardView.AnimLittleBounce();
			}
		}

		public bool GetButtonUnderlayVisibility(FancyPanelItemHandle cardHandle)
		{
			CardGroupView group = CardHandleToOwningGroup[cardHandle];
			CollectionCardFrameView cardView = group.GetCardFrameView(cardHandle);

			return cardView != null && cardView.GetButtonUnderlayVisibility();
		}

		/// <summary>
		/// Margins scale with the card's height. Example: height 200, fractions 0.1 and 1.8 give a
		/// top margin of 20 and, when assumeExpanded, a bottom margin of 20 + 360 = 380; otherwise
		/// both margins are 20. The panel scrolls if the subclass hook asks for it or if the card
		/// is not already inside those margins.
		/// </summary>
		public void FocusOnCard(FancyPanelItemHandle cardHandle, bool assumeExpanded)
		{
			CardGroupView group = CardHandleToOwningGroup[cardHandle];
			CardCollectionPanelView panel = CardGroupToOwningPanel[group];
			FancyPanelItem item = group.FancyPanel.GetItem(cardHandle);

			float cardHeight = item.GetLayoutHeight();
			float topBuffer = cardHeight * CardFocusBufferFraction;
			float expandedBuffer = cardHeight * CardFocusExpandedBufferFraction;
			float collapsedTopBuffer = topBuffer;
			float totalExpandedBuffer = topBuffer + (assumeExpanded ? expandedBuffer : 0f);

			bool doScroll = OnFocusOnCard(cardHandle, assumeExpanded);
			if (doScroll ||
				panel.NeedsToScrollToFocusOnChildElement(cardHandle, collapsedTopBuffer, totalExpandedBuffer) !=
				ScrollRectUtils.ScrollDir.None)
			{
				panel.FocusOnChildElement(cardHandle, collapsedTopBuffer, assumeExpanded ? totalExpandedBuffer : collapsedTopBuffer);
			}
		}

		/// <summary>
		/// Subclass hook; returning true forces the scroll even when the card is already in view.
		/// </summary>
		protected virtual bool OnFocusOnCard(FancyPanelItemHandle cardHandle, bool assumeExpanded)
		{
			return false;
		}

		public void CollapseAllButtonUnderlays()
		{
			if (CurrentCardViewButtonUnderlayView == null)
			{
				return;
			}

			CurrentCardViewButtonUnderlayView.SetButtonUnderlayVisibility(false);
			// Each group collapses its own cards, covering any card whose underlay is still open
			// besides the tracked one.
			foreach (CardGroupView group in CardGroups)
			{
				group.CollapseAllButtonUnderlays();
			}
		}

		private CardCollectionHeaderView GetHeaderForLocation(CardLocation location)
		{
			if (CardLocationToHeader.ContainsKey(location))
			{
				return CardLocationToHeader[location];
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// Applies to every panel created so far; panels added later keep their own state.
		/// </summary>
		public void SetInteractionEnabled(bool isEnabled)
		{
			for (int i = 0; i < CardCollectionPanels.Count; i++)
			{
				CardCollectionPanels[i].SetInteractionEnabled(isEnabled);
			}
		}

		public void SetScrollRectInteractionEnabled(bool isEnabled)
		{
			for (int i = 0; i < CardCollectionPanels.Count; i++)
			{
				CardCollectionPanels[i].SetScrollRectInteractionEnabled(isEnabled);
			}
		}

		private void ApplyCollectionPanelSettings(CollectionSettings settings)
		{
			for (int i = 0; i < CollectionImagesToColorize.Count; i++)
			{
				CollectionImagesToColorize[i].color = settings.BackgroundColor;
			}

			CollectionTitleBar.SetKey(settings.LabelLocalizationKey);
		}

		/// <summary>
		/// Each panel joins the finalize count, and user scrolls or taps outside it close any open
		/// underlay.
		/// </summary>
		protected CardCollectionPanelView AddCardCollectionPanel(Transform panelHolder)
		{
			CardCollectionPanelView cardCollectionPanelView = Instantiate<CardCollectionPanelView>(CardCollectionPanelPrefab);
			cardCollectionPanelView.transform.SetParent(panelHolder, false);
			cardCollectionPanelView.OnUserScrolledPanel.AddListener(OnUserScrolledPanel);
			cardCollectionPanelView.OnUserTappedOutsidePanel.AddListener(OnUserTappedOutsidePanel);
			cardCollectionPanelView.OnFocusScrollStarted.AddListener(OnFocusScrollStarted);

			cardCollectionPanelView.FancyScrollRect.AddPostFinalizeListener(OnCollectionPanelFinalized);

			CardCollectionPanels.Add(cardCollectionPanelView);

			PanelsLeftToUpdate += 1;

			return cardCollectionPanelView;
		}

		/// <summary>
		/// Example with three panels: the counter starts at 3, the third finalize brings it to 0,
		/// the signal fires and the counter resets to 3 for the next round of updates.
		/// </summary>
		private void OnCollectionPanelFinalized()
		{
			PanelsLeftToUpdate -= 1;
			if (PanelsLeftToUpdate <= 0)
			{
				OnAllPanelsUpdated.Dispatch();

				PanelsLeftToUpdate = CardCollectionPanels.Count;
			}
		}

		/// <summary>
		/// The count text starts empty until SetHeaderCardCount fills it.
		/// </summary>
		protected CardCollectionHeaderView CreateHeader(string labelLocalizationKey)
		{
			CardCollectionHeaderView headerView = Instantiate<CardCollectionHeaderView>(HeaderPrefab);
			headerView.SetHeader(labelLocalizationKey);
			headerView.SetCount(string.Empty);

			return headerView;
		}

		/// <summary>
		/// With Invalid the header is shown but not mapped, so SetHeaderCardCount cannot reach it;
		/// mapping a location a second time replaces the earlier header.
		/// </summary>
		protected FancyPanelItemHandle AddHeaderToPanel(CardCollectionPanelView panel, CardCollectionHeaderView headerView, CardLocation intendedLocation)
		{
			FancyPanelItemHandle item = panel.AddHeader(headerView.gameObject);
			if (intendedLocation != CardLocation.Invalid)
			{
				CardLocationToHeader[intendedLocation] = headerView;
			}

			return item;
		}

		protected CardCollectionHeaderView CreateSubHeader(string labelLocalizationKey)
		{
			CardCollectionHeaderView headerView = Instantiate<CardCollectionHeaderView>(SubHeaderPrefab);
			headerView.SetHeader(labelLocalizationKey);
			headerView.SetCount(string.Empty);

			return headerView;
		}

		/// <summary>
		/// Sub-headers are never mapped to a location, so their count cannot be set through this
		/// class.
		/// </summary>
		protected FancyPanelItemHandle AddSubHeaderToPanel(CardCollectionPanelView panel, CardCollectionHeaderView headerView)
		{
			return panel.AddHeader(headerView.gameObject);
		}

		/// <summary>
		/// Groups share the grid settings from Columns, ColumnSpacing and RowSpacing. They are
		/// appended to the location's list, so the first one becomes the default target of
		/// AddCardToLocation.
		/// </summary>
		protected CardGroupView AddCardGroupToPanel(CardCollectionPanelView panel, CollectionCardFrameViewPool cardPool, CardLocation intendedLocation)
		{
			CardGroupView cardGroupView = panel.AddCardGroup(cardPool, Columns, ColumnSpacing, RowSpacing);
			CardGroups.Add(cardGroupView);
			CardGroupToOwningPanel[cardGroupView] = panel;

			if (CardLocationToGroups.ContainsKey(intendedLocation))
			{
				CardLocationToGroups[intendedLocation].Add(cardGroupView);
			}
			else
			{
				CardLocationToGroups[intendedLocation] = new List<CardGroupView>{ cardGroupView };
			}

			cardGroupView.OnCardTapped.AddListener(HandleCardTapped);
			cardGroupView.OnCardLongPress.AddListener(HandleCardLongPress);
			cardGroupView.OnCardButtonTapped.AddListener(HandleCardButtonTapped);

			return cardGroupView;
		}

		protected void HandleCardTapped(CardGroupView cardGroupView, FancyPanelItemHandle cardHandle)
		{
			OnCardTappedSignal.Dispatch(cardHandle);
		}

		protected void HandleCardLongPress(CardGroupView cardGroupView, FancyPanelItemHandle cardHandle)
		{
			OnCardLongPressSignal.Dispatch(cardHandle);
		}

		protected void HandleCardButtonTapped(
			CardGroupView cardGroupView,
			FancyPanelItemHandle cardHandle,
			CollectionCardButtonUnderlayView.ButtonStyleType buttonType)
		{
			OnCardButtonTappedSignal.Dispatch(cardHandle, buttonType);
		}

		protected void OnUserScrolledPanel()
		{
			CollapseAllButtonUnderlays();
		}

		protected void OnUserTappedOutsidePanel()
		{
			CollapseAllButtonUnderlays();
		}

		protected void OnFocusScrollStarted()
		{
			OnFocusOnCardScrollStarted.Dispatch();
		}

		/// <summary>
		/// Each group is sorted on its own by card id; cards never move between groups. Unknown
		/// locations are ignored.
		/// </summary>
		public void SortGroupsInLocation(CardLocation cardLocation, IComparer<int> cardSorter)
		{
			List<CardGroupView> groups = CardLocationToGroups.ContainsKey(cardLocation) ? CardLocationToGroups[cardLocation] : null;
			if (groups != null)
			{
				for (int i = 0; i < groups.Count; i++)
				{
					groups[i].Sort(cardSorter);
				}
			}
		}
	}
}
