/*
 * Mediator that turns taps on the deck selector into game actions: picking a deck, building a
 * recipe deck, creating, editing or deleting custom decks, and opening hero or recipe info
 * screens. While registered it listens to RefreshDeckSelectionSignal, so changes made elsewhere
 * rebuild the list through HandlePlayerInventoryModified. Picking a deck dispatches
 * DeckSelectedSignal and then closes the screen. Closing pops the screen, unsubscribes and
 * rebroadcasts the refresh signal. Deleting goes through a yes/no box, and only the Yes path
 * dispatches the delete signal and refreshes.
 */
using System.Collections.Generic;
using BravoNor.CardInspection;
using BravoNor.Common;
using BravoNor.DeckEditor;
using BravoNor.DeckEditor.Selector;
using BravoNor.DeckRecipes;
using BravoNor.DeckSelector;
using BravoNor.Decks;
using BravoNor.Game;
using BravoNor.Engine.Data;

namespace BravoNor.UI.FancyDeckSelector
{
    public class FancyDeckSelectorScreenViewMediator : FancyDeckSelectorScreenMediatorBase
    {
        [Inject] public RefreshDeckSelectionSignal RefreshDeckSelectionSignal { private get; set; }
        [Inject] public DeckSelectedSignal DeckSelectedSignal { private get; set; }
        [Inject] public ShowDeckEditorForPlayerDeckSignal ShowDeckEditorForPlayerDeckSignal { private get; set; }

        [Inject] public ShowDeckRecipeInfoScreenSignal ShowDeckRecipeInfoScreenSignal { private get; set; }
        
        [Inject] public ShowGenericYesNoMessageBoxSignal ShowGenericYesNoMessageBoxSignal { private get; set; }

        [Inject] public ScreenLoader ScreenLoader { private get; set; }

        [Inject] public PreGamePlayerSelectionModel PreGamePlayerSelectionModel { private get; set; }
        [Inject] public CustomDeckLimitEnforcer CustomDeckLimitEnforcer { private get; set; }
        [Inject] public ShowCardInspectionOverlaySignal ShowCardInspectionOverlaySignal { private get; set; }
        [Inject] public DeckSelectorDeleteDeckSignal DeckSelectorDeleteDeckSignal { private get; set; }

        #region Registration

        public override void OnRegister()
        {
            RefreshDeckSelectionSignal.AddListener(HandleDeckSelectionChangedElsewhere);
            base.OnRegister();
        }

        public override void OnRemove()
        {
            RefreshDeckSelectionSignal.RemoveListener(HandleDeckSelectionChangedElsewhere);
            base.OnRemove();
        }

        #endregion

        #region Event Handlers

        protected override void HandleHeroHeaderTapped(string heroId)
        {
            // Opens the inspection overlay on just the tapped hero, with crafting shown, unowned
            // heroes locked and purchase allowed.
            ShowCardInspectionOverlaySignal.Dispatch(new CardInspectionOverlayConfig
            {
                ItemsToBeViewed = new List<InspectionItem>{new InspectionItem(heroId) },
                ShowCrafting = true,
                LockUnownedHeroes = true,
                AllowHeroPurchase = true
            });
        }

        protected override void HandleRecipeViewTapped(DeckRecipeDefinition recipeDefinition)
        {
            // The recipe is identified by its asset name, and its new markers are cleared when the
            // info screen is left.
            var context = new DeckRecipeInfoScreenContext
            {
                DeckRecipeId = recipeDefinition.name,
                ClearNewMarkersOnExit = true
            };

            ShowDeckRecipeInfoScreenSignal.Dispatch(context);
        }

        protected override void HandleRecipeSelectTapped(DeckRecipeDefinition recipeDefinition)
        {
            // A recipe is first built into a deck. The deck then goes through the same validity
            // check and close path as a tap on any other deck.
            string deckId = BuildRecipeDeck(recipeDefinition);
            HandleDeckSelectTapped(deckId);
        }

        protected override void HandleCreateNewDeckTapped(string heroId)
        {
            // At the custom deck limit only a message is shown and no deck is created. Otherwise
            // the new deck opens straight in the editor by its Id.
            if (CustomDeckLimitEnforcer.IsAtCustomDeckLimit())
            {
                CustomDeckLimitEnforcer.ShowAtCustomDeckLimitMessage();
            }
            else
            {
                var newDeck = PlayerDeckProvider.CreateNewCustomDeck(heroId);
                ShowDeckEditorForPlayerDeckSignal.Dispatch(newDeck.Id);
            }
        }

        protected override void HandleDeckSelectTapped(string deckId)
        {
            // Invalid decks are ignored silently unless the context allows them. With
            // EnableInvalidCustomDeckSelection true, IsValidDeck is not called at all because of
            // short-circuit evaluation.
            if (!View.GetContext().EnableInvalidCustomDeckSelection &&
                !SelectedDeckProvider.IsValidDeck(deckId))
            {
                return;
            }

            // The selection is broadcast before closing, so listeners see the new deck before
            // CloseScreen sends the refresh signal.
            DeckSelectedSignal.Dispatch(deckId);
            CloseScreen();
        }

        protected override void HandleDeckEditTapped(string deckId)
        {
            ShowDeckEditorForPlayerDeckSignal.Dispatch(deckId);
        }

        protected override void HandleDeleteDeckTapped(string deckId)
        {
			// The No callback is empty, so declining only dismisses the box. The deck id is
			// captured by the Yes lambda and used only if the player confirms.
			GenericYesNoMessageBoxParameters parameters = new GenericYesNoMessageBoxParameters
            {
                MessageText = "DELETE_TEAM_TITLE",
                YesButtonText = "BUTTON_TEXT_YES",
                NoButtonText = "BUTTON_TEXT_NO",
                OnYesButtonTapped = () => { HandleDeleteDeckYes(deckId); },
                OnNoButtonTapped = () => { },
                MessageBoxName = "DeleteDeckConfirmScreen"
            };
            ShowGenericYesNoMessageBoxSignal.Dispatch(parameters);
        }

        protected override void HandleDeleteDeckYes(string deckId)
        {
            DeckSelectorDeleteDeckSignal.Dispatch(deckId);
            // The list is rebuilt right after the delete dispatch so that the removed deck
            // disappears from the selector.
            HandlePlayerInventoryModified();
        }

        protected override string GetCurrentlySelectedDeckId()
        {
            // The current selection comes from the pre-game player selection model, not from the
            // view.
            return PreGamePlayerSelectionModel.DeckId;
        }

        private void HandleDeckSelectionChangedElsewhere()
        {
            HandlePlayerInventoryModified();
        }

        #endregion

        #region Utils

        protected override void CloseScreen()
        {
            // The listener is removed before the refresh is dispatched, so this mediator does not
            // react to its own broadcast by rebuilding a list that is closing.
            ScreenLoader.PopScreenByName("DeckSelectorScreen");
            RefreshDeckSelectionSignal.RemoveListener(HandleDeckSelectionChangedElsewhere);
            RefreshDeckSelectionSignal.Dispatch();
        }

        #endregion
    }
}
