/*
 * Turns a deck id from the panel view into the deck widget's contents and button visibility, and
 * turns taps and long presses into editor or recipe-screen signals. The last id received is kept,
 * and the tap and long-press handlers act on it. A deck counts as a recipe deck when its
 * associated recipe id resolves to a definition, and as a custom deck when the player deck
 * provider finds it. Otherwise the widget becomes a create-new-deck button.
 */
using BravoNor.Decks;
using BravoNor.DeckRecipes;
using BravoNor.Game;
using strange.extensions.mediation.impl;
using BravoNor.UI;
using UnityEngine;
using BravoNor.DeckEditor;

namespace BravoNor.DeckSelector
{
	public class FancyDeckSelectionPanelViewMediator : Mediator
	{
		[Inject] public FancyDeckSelectionPanelView View { private get; set; }
		[Inject] public FancyDeckWidgetDataFactory FancyDeckWidgetDataFactory { private get; set; }

		[Inject] public PlayerDeckProvider PlayerDeckProvider { private get; set; }
		[Inject] public RecipeDeckAssociator RecipeDeckAssociator { private get; set; }
		[Inject] public DeckRecipeProvider DeckRecipeProvider { private get; set; }

		[Inject] public ShowDeckEditorForActiveDeckSignal ShowDeckEditorForActiveDeckSignal { private get; set; }
		[Inject] public ShowDeckRecipeInfoScreenSignal ShowDeckRecipeInfoScreenSignal { private get; set; }

		/// <summary>
		/// Created on first use and reused for every later deck.
		/// </summary>
		FancyDeckWidgetView DeckWidgetInstance;
		FancyDeckWidgetViewAdapter DeckWidgetAdapter;
		string LastSetDeckId;

		public override void OnRegister ()
		{
			DeckWidgetAdapter = new FancyDeckWidgetViewAdapter();
			View.OnSetViewForDeckReceived.AddListener(HandleSetViewForDeckReceived);
			View.OnViewRecipeButtonTapped.AddListener(HandleViewRecipeButtonTapped);
			View.OnEditDeckButtonTapped.AddListener(HandleEditDeckButtonTapped);
		}

		void HandleSetViewForDeckReceived( string deckId )
        {
			// Stored before classification, so even an unrecognised id becomes the target of later
			// taps.
			LastSetDeckId = deckId;

			// Recipe is tested before custom, so a deck that passes both checks is shown as a
			// recipe deck.
			if ( IsRecipeDeck(deckId) )
            {
				SetViewForRecipeDeck(deckId);
				return;
            }

			if ( IsCustomDeck(deckId) )
            {
				SetViewForCustomDeck(deckId);
				return;
            }

			SetViewForFallbackDeck();
        }

		bool IsRecipeDeck( string deckId )
        {
			string recipeId = RecipeDeckAssociator.GetRecipeAssociatedWithDeck(deckId);
			if ( string.IsNullOrEmpty(recipeId) )
            {
				return false;
            }
			DeckRecipeDefinition recipe = DeckRecipeProvider.TryFindDeckRecipe(recipeId);
			if ( recipe == null )
            {
				return false;
            }

			return true;
        }

		bool IsCustomDeck( string deckId )
        {
			Engine.Data.PlayerDeck playerDeck = PlayerDeckProvider.FindDeckById(deckId);
			return playerDeck != null;
		}

		void SetViewForCustomDeck( string deckId )
        {
			Engine.Data.PlayerDeck playerDeck = PlayerDeckProvider.FindDeckById(deckId);
			var fancyWidgetData = FancyDeckWidgetDataFactory.CreateDataForCustomDeck(playerDeck, View.DeckWidgetAssets);

			DeckWidgetAdapter.Apply(GetOrCreateDeckWidget(), ref fancyWidgetData);
			View.SetEditDeckButtonVisibility(true);
			View.SetViewRecipeButtonVisibility(false);
		}

		void SetViewForRecipeDeck( string deckId )
        {
			string recipeId = RecipeDeckAssociator.GetRecipeAssociatedWithDeck(deckId);
			DeckRecipeDefinition recipe = DeckRecipeProvider.TryFindDeckRecipe(recipeId);
			var data = FancyDeckWidgetDataFactory.CreateDataForRecipeDeck(recipe, View.DeckWidgetAssets);

			DeckWidgetAdapter.Apply(GetOrCreateDeckWidget(), ref data);
			View.SetEditDeckButtonVisibility(false);
			View.SetViewRecipeButtonVisibility(true);
        }

		void SetViewForFallbackDeck()
        {
			var data = FancyDeckWidgetDataFactory.CreateDataForCreateNewDeckButton(View.DeckWidgetAssets);

			DeckWidgetAdapter.Apply(GetOrCreateDeckWidget(), ref data);
			View.SetEditDeckButtonVisibility(false);
			View.SetViewRecipeButtonVisibility(false);
        }

		/// <summary>
		/// Listeners are added only when the widget is created, so repeated calls never stack
		/// duplicate handlers. SetParent with worldPositionStays false keeps the prefab's local
		/// layout under the attach point.
		/// </summary>
		FancyDeckWidgetView GetOrCreateDeckWidget()
		{
			if ( DeckWidgetInstance == null )
			{
				DeckWidgetInstance = Object.Instantiate(View.DeckWidgetPrefab);
				DeckWidgetInstance.transform.SetParent(View.DeckWidgetAttachPoint, false);
				DeckWidgetInstance.OnTappedSignal.AddListener(View.OnDeckWidgetTapped.Dispatch);
				DeckWidgetInstance.OnLongPressSignal.AddListener(HandleLongPress);
			}
			return DeckWidgetInstance;
		}

		/// <summary>
		/// Uses the same classification order as the display and routes into the button handlers,
		/// so DisableButtonInteractions also blocks long presses. A fallback deck does nothing.
		/// </summary>
		void HandleLongPress()
        {
			if ( IsRecipeDeck(LastSetDeckId) )
            {
				HandleViewRecipeButtonTapped();
				return;
            }

			if ( IsCustomDeck(LastSetDeckId) )
            {
				HandleEditDeckButtonTapped();
				return;
            }

			// Otherwise do nothing
        }

		/// <summary>
		/// Does not recheck that the deck is a recipe deck; the button's visibility is what limits
		/// it to recipe decks. The screen is told to clear new markers on exit.
		/// </summary>
		void HandleViewRecipeButtonTapped()
		{
			if ( string.IsNullOrEmpty(LastSetDeckId) )
			{
				return;
			}
			if ( View.DisableButtonInteractions )
			{
				return;
			}

			var screenContext = new DeckRecipeInfoScreenContext()
			{
				DeckRecipeId = RecipeDeckAssociator.GetRecipeAssociatedWithDeck(LastSetDeckId),
				ClearNewMarkersOnExit = true
			};
			ShowDeckRecipeInfoScreenSignal.Dispatch(screenContext);
		}

		/// <summary>
		/// The dispatched signal carries no deck id, only the empty and disabled checks use
		/// LastSetDeckId.
		/// </summary>
		void HandleEditDeckButtonTapped()
        {
			if ( string.IsNullOrEmpty(LastSetDeckId) )
            {
				return;
            }
			if ( View.DisableButtonInteractions )
			{
				return;
			}

			ShowDeckEditorForActiveDeckSignal.Dispatch();
        }
	}
}
