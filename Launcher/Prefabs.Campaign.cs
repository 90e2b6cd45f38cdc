using BravoNor.DeckSelector;
using BravoNor.ProgressionScreen;
using BravoNor.UI;
using UnityEngine;

namespace BravoNor.Launcher
{
    // The campaign's prefabs: the Plant and Zombie HQ screens (the progression screen with its deck
    // selection panel).
    public static partial class Prefabs
    {
        // The heroes whose decks the deck panel shows, each with its default deck art (blank).
        private static readonly string[] DeckHeroIds = { "Chomper", "CptBrainz", "Cyborg", "Disco", "Gargantuar", "Impfinity", "Penelopea", "Spudow", "Sunflower", "WallKnight" };

        static partial void DeclareCampaign()
        {
            EngineLoop.PrefabContents["Prefabs/UI/PlantInHeadquartersScreen"] = HoldProgressionScreen;
            EngineLoop.PrefabContents["Prefabs/UI/ZombieInHeadquartersScreen"] = HoldProgressionScreen;
        }

        private static void HoldProgressionScreen(GameObject prefab)
        {
            prefab.AddComponent<ProgressionScreenView>().DeckSelectionPanel = HoldDeckSelectionPanel(prefab);
        }

        // The deck selection panel under a screen's prefab (the HQ screens', the PvP mode select's): its
        // view, with the widget assets the panel's mediator reads: the styles asset (blank), the keys
        // of the invalid-deck texts and of the new-deck button's name, and a default deck entry for
        // each hero.
        public static FancyDeckSelectionPanelView HoldDeckSelectionPanel(GameObject prefab)
        {
            var panel = Child<FancyDeckSelectionPanelView>(prefab, "DeckSelectionPanel");
            var assets = ScriptableObject.CreateInstance<FancyDeckWidgetAssets>();
            assets.Styles = ScriptableObject.CreateInstance<FancyDeckWidgetStyles>();
            assets.Styles.CreateNewDeckButtonStyle.DeckNameString = "DECK_SELECT_CREATE_NEW_DECK";
            assets.TooFewCardsLocKey = "DECK_SELECT_TOO_FEW_CARDS";
            assets.TooManyCardsLocKey = "DECK_SELECT_TOO_MANY_CARDS";
            foreach (string heroId in DeckHeroIds)
                assets.DefaultDeckSprites.Add(new HeroAndDeckSprite { HeroId = heroId });
            panel.DeckWidgetAssets = assets;
            return panel;
        }
    }
}
