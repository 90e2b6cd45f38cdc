using BravoNor.Application;
using BravoNor.Common;
using BravoNor.Engine;
using BravoNor.Game;
using BravoNor.Decks;
using BravoNor.Progression;
using BravoNor.Social;
using BravoNor.CopernicusEvents;
using BravoNor.UI;

namespace BravoNor.HeadQuarters
{
    // This command is triggered when we show Plant HQ
    public class ShowPlantHeadQuartersCommand : HeroesCommand
    {
        public ShowPlantHeadQuartersCommand() : base()
        {}

        [Inject]
        public ScreenLoader ScreenLoader { private get; set; }

        [Inject]
        public HeadQuartersViewLoadedSignal HeadQuartersViewLoadedSignal { private get; set; }

        [Inject]
        public SelectedDeckPersister SelectedDeckPersister { private get; set; }

        [Inject]
        public ProgressionUtility ProgressionUtility { private get; set; }

        [Inject]
        public ProgressionLoadableScreen Screen { private get; set; }

        [Inject]
        public GameConfig GameConfig { private get; set; }

        // Called when the unlock process for Plant HQ is run
        // In this case we have updated our progression to be the Plants faction
        // This command then loads the Plant HQ screen using the progression
        public override void Execute()
        {
            // Faction and default deck are set before the progression config, so the config and
            // screen load for Plants.
            GameConfig.PlayerSelectionData.Faction = FactionType.Plants;

            SelectedDeckPersister.SelectDefaultDeck(FactionType.Plants);

            ProgressionUtility.SetGameConfigForNextPlantProgression();

            // The injected screen is filled in here; adding to PrefabPaths assumes a fresh
            // instance per command.
            Screen.PrefabPaths.Add("Prefabs/UI/PlantInHeadquartersScreen");
            Screen.OnVisibleSignal = HeadQuartersViewLoadedSignal;
            Screen.Name = "PlantProgression";
            Screen.ScreenConfig = new ScreenConfig
            {
                HudConfig = TopHudConfig.VisibleConfig,
                Presence = HeroesPresenceKey.GamePve
            };
            Screen.EnableTouchScript = true;

            // The current screen is kept underneath this one instead of being dropped.
            ScreenLoader.ReplaceScreenAndMaintainAsync(Screen);
        }
    }
}
