using BravoNor.Application;
using BravoNor.Common;
using BravoNor.Engine;
using BravoNor.Decks;
using BravoNor.Progression;
using BravoNor.Social;
using BravoNor.UI;
using UnityEngine;
using BravoNor.Game;

namespace BravoNor.HeadQuarters
{
    // This command is triggered when we show Zombie HQ either from the end of a plant game or from the narrative that appears first
    public class ShowZombieHeadQuartersCommand : HeroesCommand
    {
        [Inject]
        public ProgressionLoadableScreen Screen { private get; set; }

        [Inject]
        public ScreenLoader ScreenLoader { private get; set; }

        [Inject]
        public HeadQuartersViewLoadedSignal HeadQuartersViewLoadedSignal { private get; set; }

        [Inject]
        public ProgressionUtility ProgressionUtility { private get; set; }

        [Inject]
        public GameConfig GameConfig { private get; set; }

        [Inject]
        public SelectedDeckPersister SelectedDeckPersister { private get; set; }

        // Called when the unlock process for Zombie HQ is run
        // In this case we have updated our progression to be the Zombie faction
        // This command then loads the Zombie HQ screen using the progression
        public override void Execute()
        {
            // Faction and deck are set before the progression config so the HQ loads for Zombies.
            GameConfig.PlayerSelectionData.Faction = FactionType.Zombies;
            SelectedDeckPersister.SelectDefaultDeck(FactionType.Zombies);

            ProgressionUtility.SetGameConfigForNextZombieProgression();

            Screen.PrefabPaths.Add("Prefabs/UI/ZombieInHeadquartersScreen");
            Screen.OnVisibleSignal = HeadQuartersViewLoadedSignal;
            Screen.Name = "ZombieProgression";
            Screen.ScreenConfig = new ScreenConfig
            {
                HudConfig = TopHudConfig.VisibleConfig,
                Presence = HeroesPresenceKey.GamePve
            };
            Screen.EnableTouchScript = true;

            // The narrative screen is replaced outright; on other paths the current screen is kept
            // beneath.
            if (ReplaceExistingScreen())
            {
                ScreenLoader.ReplaceScreenAsync(Screen);
            }
            else
            {
                ScreenLoader.ReplaceScreenAndMaintainAsync(Screen);
            }
        }

        private bool ReplaceExistingScreen()
        {
            //Only the narrative will handle showing HQ as a replace screen, other paths will handle it manually with a load assets order
            ScreenRequest screen = ScreenLoader.GetTopScreen();
            // Matches the name set by ShowZombieHqUnlockNarrativeCommand; renaming either breaks
            // this check.
            return screen != null && screen.Name == "ZombieHqUnlockNarrative";
        }
    }
}
