/*
 * Holds the inspector settings for the deck editor screen: per-location group rules and sort
 * orders, prefabs, audio event names and the panel manager. It passes search-field requests to an
 * optional filter view. Filter-view calls are skipped when no filter view is assigned, and search
 * changes and the Android back button are raised as signals for listeners.
 */
namespace BravoNor.DeckEditor
{
	using System;
	using System.Collections.Generic;
	using strange.extensions.signal.impl;

	public class CardScreenView : UnityEngine.MonoBehaviour
	{
		/// <summary>
		/// One instance each for the deck, owned and unowned locations, chosen by GetGroupConfig.
		/// </summary>
		[Serializable]
		public class DeckEditorGroupConfig
		{
			public int MaximumCardCount;
			public int MaximumTotalCardCount;
			public bool ShowCardCount;
			public bool AllowZeroCards;
			public bool AlwaysDisabled;
			public bool DisableWhenStackIsEmpty;
			public bool ShowNewMarkers;
			public bool ShowOnlyFilteredCards;
			public CardLocation CanMoveCardsTo;
			public UI.CollectionCardButtonUnderlayView.ButtonStyleType CanMoveButtonStyle;
			public UI.CollectionCardButtonUnderlayView.ButtonStyleType CannotMoveButtonStyle;
			public bool ShowInfoButton;
		}

		public UI.CollectionCardFrameView CardFramePrefab;
		public UI.CollectionCardButtonUnderlayView CardButtonUnderlayPrefab;
		public UnityEngine.GameObject UnusedCardHolderGameObject;
		public CardScreenPanelManager CardScreenPanelManager;
		public CardFilterView CardFilterView;

		public string ScrollToFocusOnCardAudioEvent;
		public string CardTappedAudioEvent;
		public string IntroRolloutStartAudioEvent;
		public string IntroRolloutEndAudioEvent;
		public string InfoTappedAudioEvent;
		public float IntroRolloutStaggerTime;

		public DeckEditorGroupConfig DeckGroupConfig;
		public DeckEditorGroupConfig CollectionGroupConfig;
		public DeckEditorGroupConfig UnownedGroupConfig;

		public List<DeckEditorCardSorter.SortInstruction> DeckSortOrder = new List<DeckEditorCardSorter.SortInstruction>();
		public List<DeckEditorCardSorter.SortInstruction> CollectionSortOrder = new List<DeckEditorCardSorter.SortInstruction>();
		public List<DeckEditorCardSorter.SortInstruction> UnownedSortOrder = new List<DeckEditorCardSorter.SortInstruction>();

		/// <summary>
		/// Created in code rather than by Unity serialization, so each view starts with its own
		/// empty listener list.
		/// </summary>
		[NonSerialized]
		public Signal<string> OnCardFilterChanged = new Signal<string>();
		[NonSerialized]
		public Signal OnAndroidBackButtonPressed = new Signal();

		/// <summary>
		/// Only Deck, Owned and Unowned are valid; Invalid or any other location throws.
		/// </summary>
		public DeckEditorGroupConfig GetGroupConfig(CardLocation location)
		{
			switch (location)
			{
				case CardLocation.Deck: return DeckGroupConfig;
				case CardLocation.Owned: return CollectionGroupConfig;
				case CardLocation.Unowned: return UnownedGroupConfig;
				default: throw new ArgumentOutOfRangeException("location", location, null);
			}
		}

		/// <summary>
		/// Same location rules as GetGroupConfig; the returned list is the serialized one, not a
		/// copy.
		/// </summary>
		public List<DeckEditorCardSorter.SortInstruction> GetCardSortOrderForLocation(CardLocation location)
		{
			switch (location)
			{
				case CardLocation.Deck: return DeckSortOrder;
				case CardLocation.Owned: return CollectionSortOrder;
				case CardLocation.Unowned: return UnownedSortOrder;
				default: throw new ArgumentOutOfRangeException("location", location, null);
			}
		}

		public void SetCardFilterInputVisible(bool visible)
		{
			if (HasCardFilterView())
			{
				CardFilterView.SetCardFilterInputVisible(visible);
			}
		}

		public void FocusOnInputField()
		{
			if (HasCardFilterView())
			{
				CardFilterView.FocusOnInputField();
			}
		}

		public void FocusOffInputField()
		{
			if (HasCardFilterView())
			{
				CardFilterView.FocusOffInputField();

			}
		}

		public void ClearInputField()
		{
			if (HasCardFilterView())
			{
				CardFilterView.ClearInputField();
			}
			// Runs even without a filter view, though it dispatches nothing in that case.
			HandleSearchTextEntered(string.Empty); //make sure filtering resets
		}

		/// <summary>
		/// The dispatched term comes from the filter view's current text, not from newText, and
		/// nothing is dispatched without a filter view.
		/// </summary>
		public void HandleSearchTextEntered(string newText)
		{
			if (HasCardFilterView())
			{
				OnCardFilterChanged.Dispatch(CardFilterView.GetCurrentSearchTerm());
			}
		}

		public void SetCardFilterState(bool isActive)
		{
			if (HasCardFilterView())
			{
				CardFilterView.SetVisualState(isActive);
			}
		}

		public void HideCardFilterButton()
		{
			if (HasCardFilterView())
			{
				CardFilterView.HideCardFilterButton();
			}
		}

		private bool HasCardFilterView()
		{
			return CardFilterView != null;
		}

		public void HandleAndroidBackButtonPressed()
		{
			OnAndroidBackButtonPressed.Dispatch();
		}
	}
}
