/*
 * On registration, sets up the hero panel for the view's faction, marking each of that faction's
 * heroes enabled or locked by the unlocked list, and then subscribes to icon and dismiss taps.
 * Tapping an unlocked hero creates a custom deck with that hero, pops this screen and requests the
 * deck editor for the new deck's id. Tapping a locked hero does nothing, and dismissing only pops
 * the screen.
 */
using System.Collections.Generic;
using strange.extensions.mediation.impl;
using BravoNor.Common;
using BravoNor.Core.Data;
using BravoNor.Core.Services;
using BravoNor.Decks;
using BravoNor.Engine;
using BravoNor.Engine.Data;
using BravoNor.DeckEditor;
using BravoNor.HeroSelect;


namespace BravoNor.UI
{
    public class SelectHeroForNewDeckScreenViewMediator : Mediator
    {
        [Inject]
        public SelectHeroForNewDeckScreenView View { private get; set; }

        [Inject]
        public ShowDeckEditorForPlayerDeckSignal ShowDeckEditorForPlayerDeckSignal { private get; set; }
        [Inject]
        public UnlockedHeroesSelector UnlockedHeroesSelector { private get; set; }
        [Inject]
        public PlayerDeckProvider PlayerDeckProvider { private get; set; }
        [Inject]
        public ScreenLoader ScreenLoader { private get; set; }
        [Inject]
        public HeroDataService HeroDataService { private get; set; }

        public override void OnRegister()
        {
            // The panel is configured before the listeners are added, so every icon already has
            // its state when taps start arriving.
            ConfigureHeroSelectionPanelForFaction(View.Faction);

            View.DeckHeaderHeroSelectionPanelView.OnHeroIconTapped.AddListener(HandleHeroIconTapped);
            View.OnDismissTapped.AddListener(HandleDismissTapped);
        }

        private void HandleDismissTapped()
        {
            ScreenLoader.PopScreen();
        }

        private void HandleHeroIconTapped(string heroId)
        {
            // The unlocked list is fetched again on each tap, so the choice follows the unlock
            // state at tap time.
            IList<string> heroIdsAvailable = UnlockedHeroesSelector.GetUnlockedHeroes(View.Faction);

            if (heroIdsAvailable.Contains(heroId))
            {
                HandleUnlockedHeroTapped(heroId);
            }
            else
            {
                HandleLockedHeroTapped(heroId);
            }
        }

        private void HandleLockedHeroTapped(string heroId)
        {
        }

        private void HandleUnlockedHeroTapped(string heroId)
        {
            // Input is disabled before the deck is created. The screen pop is requested before the
            // editor signal is dispatched with the new deck's id.
            View.DeckHeaderHeroSelectionPanelView.DisableUserInteraction();

            PlayerDeck newDeckWithHero = PlayerDeckProvider.CreateNewCustomDeck(heroId);

            ScreenLoader.PopScreen();

            ShowDeckEditorForPlayerDeckSignal.Dispatch(newDeckWithHero.Id);
        }

        public void ConfigureHeroSelectionPanelForFaction(FactionType faction)
        {
            IList<string> heroIdsAvailable = UnlockedHeroesSelector.GetUnlockedHeroes(faction);
            View.DeckHeaderHeroSelectionPanelView.ConfigureViewForFaction(faction);

            List<string> allHeroIds = HeroDataService.GetAllHeroIds();
            // Only heroes whose config matches the faction get a state set. Icons for other
            // factions are not touched here.
            for (int i = 0; i < allHeroIds.Count; i++)
            {
                string heroId = allHeroIds[i];
                HeroConfig heroConfig = HeroDataService.GetHero(heroId);

                if (heroConfig.Faction == faction)
                {
                    var iconState = heroIdsAvailable.Contains(heroId) ? DeckHeaderHeroSelectionPanelView.HeroIconState.Enabled : DeckHeaderHeroSelectionPanelView.HeroIconState.Locked;
                    View.DeckHeaderHeroSelectionPanelView.SetIconState(heroId, iconState, true);
                }
            }
        }
    }
}
