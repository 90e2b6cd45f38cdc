/*
 * Holds the inspector references for the deck selection panel and relays calls and button taps as
 * signals, leaving the deck logic to a listener such as the mediator. SetViewForDeck only
 * dispatches the id. The visibility and interactivity setters do nothing when their reference is
 * unassigned.
 */
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine;
using BravoNor.UI;
using UnityEngine.UI;

namespace BravoNor.DeckSelector
{
	public class FancyDeckSelectionPanelView : View
	{
		[Header("Assets")]
		public FancyDeckWidgetView DeckWidgetPrefab;
		public FancyDeckWidgetAssets DeckWidgetAssets;

		/// <summary>
		/// Read by the mediator to ignore edit and view-recipe requests, including those coming
		/// from long presses.
		/// </summary>
		[Header("Config")]
		public bool DisableButtonInteractions;

		// Glue //
		[Header("Glue")]
		public RectTransform DeckWidgetAttachPoint;
		public GameObject EditDeckButton;
		public GameObject ViewRecipeButton;
		public Button PlayButton;

		/// <summary>
		/// Dispatched when the mediator's spawned deck widget is tapped, not by any method of this
		/// class.
		/// </summary>
		public Signal OnDeckWidgetTapped = new Signal();
		public Signal OnEditDeckButtonTapped = new Signal();
		public Signal OnViewRecipeButtonTapped = new Signal();
		public Signal<string> OnSetViewForDeckReceived = new Signal<string>();

		public void SetViewForDeck( string deckId )
		{
			OnSetViewForDeckReceived.Dispatch(deckId);
		}

		public void SignalEditButtonTapped()
		{
			OnEditDeckButtonTapped.Dispatch();
		}

		public void SignalViewRecipeButtonTapped()
		{
			OnViewRecipeButtonTapped.Dispatch();
		}

		public void SetEditDeckButtonVisibility( bool visible )
		{
			if ( EditDeckButton != null )
			{
				EditDeckButton.SetActive(visible);
			}
		}

		public void SetViewRecipeButtonVisibility( bool visible )
		{
			if ( ViewRecipeButton != null )
			{
				ViewRecipeButton.SetActive(visible);
			}
		}

		public void SetPlayButtonInteractivity( bool isInteractive )
		{
			if ( PlayButton != null )
			{
				PlayButton.interactable = isInteractive;
			}
		}
	}
}
