using BravoNor.DeckSelector;
using BravoNor.ProgressionScreen;
using BravoNor.UI;
using UnityEngine;

namespace BravoNor.Launcher
{
    // The campaign's prefabs: the Plant and Zombie HQ screens (the progression screen with its deck
    // selection panel), and the PvE game.
    public static partial class Prefabs
    {
        // The heroes: each with its default deck art (blank) in the deck panel, and its portrait.
        private static readonly string[] DeckHeroIds = { "Chomper", "CptBrainz", "Cyborg", "Disco", "Gargantuar", "Impfinity", "Penelopea", "Spudow", "Sunflower", "WallKnight" };

        static partial void DeclareCampaign()
        {
            EngineLoop.PrefabContents["Prefabs/UI/PlantInHeadquartersScreen"] = HoldProgressionScreen;
            EngineLoop.PrefabContents["Prefabs/UI/ZombieInHeadquartersScreen"] = HoldProgressionScreen;
            // The PvE game screen's prefab (PVEGameLoadableScreenBuilder) holds the game's root; each
            // hero's portrait for the won and lost screens a sprite.
            EngineLoop.PrefabContents[AutomatedGame.GamePrefab] = prefab => prefab.AddComponent<BravoNor.Game.GameRoot>();
            foreach (string hero in DeckHeroIds)
                EngineLoop.PrefabContents["Prefabs/VersusHeroes/" + hero] = prefab => prefab.AddComponent<SpriteRenderer>();
        }

        private static void HoldProgressionScreen(GameObject prefab)
        {
            prefab.AddComponent<ProgressionScreenView>().DeckSelectionPanel = HoldDeckSelectionPanel(prefab);
        }

        // The deck selection panel under a screen's prefab (the HQ screens', the PvP mode select's): its
        // view, with the deck widgets' assets that the panel's mediator reads.
        private static FancyDeckSelectionPanelView HoldDeckSelectionPanel(GameObject prefab)
        {
            var panel = Child<FancyDeckSelectionPanelView>(prefab, "DeckSelectionPanel");
            panel.DeckWidgetAssets = DeckWidgetAssets();
            return panel;
        }
    }
}
