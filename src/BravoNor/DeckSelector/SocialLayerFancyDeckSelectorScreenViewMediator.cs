/*
 * Drives the deck selector screen opened from the social layer, where the only working actions are
 * picking a deck or a recipe. A picked recipe goes to BuildRecipeDeck, and the resulting id is
 * then handled like any picked deck: it is checked with SelectedDeckProvider, announced through
 * DeckSelectedSignal, and the screen closes. The highlighted deck comes from the heroes challenge
 * menu model's per-faction selection. The hero, view, create, edit and delete tap handlers are
 * empty, so those taps have no effect here.
 */
namespace BravoNor.DeckSelector
{
    using IxlaRia;
    using DeckEditor.Selector;
    using Engine;
    using Game;
    using Social;
    using strange.extensions.injector.api;

    public class SocialLayerFancyDeckSelectorScreenViewMediator : FancyDeckSelectorScreenMediatorBase
    {
        [Inject]
        public DeckSelectedSignal DeckSelectedSignal { private get; set; }
		
        [Inject]
        public HeroesChallengeMenuDeckSelectionModel HeroesChallengeMenuDeckSelectionModel { private get; set; }

        protected override void HandleHeroHeaderTapped(string heroId)
        {
        }

        protected override void HandleRecipeViewTapped(DeckRecipeDefinition recipeDefinition)
        {
        }

        protected override void HandleRecipeSelectTapped(DeckRecipeDefinition recipeDefinition)
        {
            string recipeDeck = BuildRecipeDeck(recipeDefinition);
            HandleDeckSelectTapped(recipeDeck);
        }

        protected override void HandleCreateNewDeckTapped(string heroId)
        {
        }

        protected override void HandleDeckSelectTapped(string deckId)
        {
            // An invalid id leaves the screen open and dispatches nothing.
            if(!SelectedDeckProvider.IsValidDeck(deckId))
            {
                return;
            }

            // DecksBinder binds this signal to SelectDeckCommand. The screen closes only after the
            // signal has been dispatched.
            DeckSelectedSignal.Dispatch(deckId);
            CloseScreen();
        }

        protected override void HandleDeckEditTapped(string deckId)
        {
        }

        protected override void HandleDeleteDeckTapped(string deckId)
        {
        }

        protected override void HandleDeleteDeckYes(string deckId)
        {
        }
		
        protected override string GetCurrentlySelectedDeckId() 
        {
            // FactionType.All has no single stored selection, so it falls through to an empty id,
            // as does a side with nothing chosen yet.
            if (HeroesChallengeMenuDeckSelectionModel.SelectedFaction != Engine.FactionType.All &&
                HeroesChallengeMenuDeckSelectionModel.SelectedDeckIds.ContainsKey(HeroesChallengeMenuDeckSelectionModel.SelectedFaction))
            {
                return HeroesChallengeMenuDeckSelectionModel.SelectedDeckIds[HeroesChallengeMenuDeckSelectionModel.SelectedFaction];
            }

            return string.Empty;
        }
		
        protected override void CloseScreen() 
        {
            View.GetComponent<ScreenView>().Close();
        }
    }
}
