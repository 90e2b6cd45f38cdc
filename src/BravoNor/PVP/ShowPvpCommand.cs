/*
 * Opens the PvP mode-select screen. It first loads the persisted PvP selections and selects the
 * default deck for the stored faction. It then gives the injected mode-select screen its prefab
 * path, name, a visible top HUD and the PvP-select presence, and hands it to the screen loader to
 * replace the current screen.
 */
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.Decks;
using BravoNor.DeckEditor.Selector;
using BravoNor.Engine;
using BravoNor.Engine.Dtos;
using BravoNor.Game;
using BravoNor.Social;
using BravoNor.UI;

namespace BravoNor.PVP
{
    public class ShowPvpCommand : HeroesCommand
    {
        public const string MODE_SELECT_PREFAB_PATH = "Prefabs/UI/PvpModeSelectScreen";

        [Inject]
        public ScreenLoader ScreenLoader { private get; set; }

        [Inject]
        public PvpModeSelectScreen ModeSelectScreen { private get; set; }

        [Inject]
        public PvpSelectionPersister PvpSelectionPersister { private get; set; }

        [Inject]
        public SelectedDeckPersister SelectedDeckPersister { private get; set; }

        public override void Execute()
        {
            SetSelections();
            ShowModeSelectScreen();
        }

        private void SetSelections()
        {
            // This must run before GetFaction below, so the default deck is chosen for the loaded
            // faction.
            PvpSelectionPersister.LoadSelections();
            SelectedDeckPersister.SelectDefaultDeck(PvpSelectionPersister.GetFaction());
        }

        private void ShowModeSelectScreen()
        {
            ModeSelectScreen.PrefabPaths.Add(MODE_SELECT_PREFAB_PATH);
            ModeSelectScreen.Name = "PvpModeSelect";

            ModeSelectScreen.ScreenConfig = new ScreenConfig
            {
                HudConfig = TopHudConfig.VisibleConfig,
                Presence = HeroesPresenceKey.PvpSelectScreen
            };

            ScreenLoader.ReplaceScreenAndMaintainAsync(ModeSelectScreen);
        }
    }
}
