/*
 * Opens the persistent store, or only switches tabs when the store is already visible. Before
 * either path, the name of the top screen is saved as the store entry source. When the store is
 * neither visible nor loading, it configures the StoreLoadableScreen with its default tab,
 * prefabs, optional tutorial prefabs and HUD. It then marks the store model as loading and waiting
 * for offers, and replaces or overlays the current screen. While a load is in progress, a repeated
 * call does nothing beyond recording the entry source.
 */
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.CopernicusEvents;
using BravoNor.LocalDataStore;
using BravoNor.UI;

namespace BravoNor.Store {
    public class ShowStoreCommand : HeroesCommand {
        [Inject]
        public ScreenLoader ScreenLoader { private get; set; }
        [Inject]
        public StoreTab StoreTab { private get; set; }
        [Inject]
        public StoreTutorialModel StoreTutorialModel { private get; set; }
        [Inject]
        public StoreLoadableScreen Screen { private get; set; }
        [Inject]
        public PersistentStoreModel PersistentStoreModel { private get; set; }
        [Inject]
        public ShowStoreTabSignal ShowStoreTabSignal { private get; set; }
        [Inject]
        public LocalDataProvider LocalDataProvider { private get; set; }
        [Inject]
        public UIBehaviorEntrySourceDecider UIBehaviorEntrySourceDecider { private get; set; }
        [Inject]
        public OverrideTopHudConfigSignal OverrideTopHudConfigSignal { private get; set; }

        public override void Execute () {
            // This is read before this command loads anything, so it names the screen on top when
            // the store was requested.
            string screenEntrySource = ScreenLoader.GetTopScreen ().Name;
            LocalDataProvider.GetLocalData ().StoreEntrySource = screenEntrySource;

            if (PersistentStoreModel.PersistentStoreVisible) {
                ShowStoreTabSignal.Dispatch (StoreTab);
            } else if (!PersistentStoreModel.IsLoading) {
                Screen.DefaultStoreTab = StoreTab;
                Screen.PrefabPaths.Add ("Prefabs/UI/Store/PersistentStore");
                TryAddStoreTutorial (Screen);
                Screen.Name = "PersistentStore";
                Screen.ScreenConfig = new ScreenConfig {
                    HudConfig = new TopHudConfig {
                        ShowChatIcon = false,
                        ShowGemCount = true,
                        ShowQuestsMarker = false,
                        ShowSettingsButton = false
                    },
                    UseFade = true,
                    Presence = Social.HeroesPresenceKey.Store
                };
                Screen.ScreenEntrySource = UIBehaviorEntrySourceDecider.GetEntrySource ();

                // These flags are set before loading starts, so a repeated request during the load
                // matches neither branch above.
                PersistentStoreModel.IsLoading = true;
                PersistentStoreModel.IsWaitingForOffers = true;

                if (screenEntrySource == "LandingScreenStoreTutorial") {
                    // The tutorial shouldn't be closeable, and as such it's not on the back button stack.
                    ScreenLoader.ReplaceScreenAsync (Screen);
                } else {
                    ScreenLoader.OverlayScreenAsync (Screen);
                }               
            }
        }

        // If we should show one, add the relevant prefabs to the screen and
        // configure the hud for the store tutorial.
        private void TryAddStoreTutorial (StoreLoadableScreen screen) {
            // This is called after the requested tab is assigned, so when the tutorial is shown
            // Packs overrides that tab. The HUD override is dispatched as a signal here rather
            // than set in the screen config.
            if (StoreTutorialModel.ShouldShowStoreTutorial ()) {
                screen.DefaultStoreTab = StoreTab.Packs;
                screen.PrefabPaths.Add ("Prefabs/FTUE/CrazyDave");
                screen.PrefabPaths.Add ("Prefabs/FTUE/StoreTutorial");
                TopHudConfig topHudConfig = new TopHudConfig {
                    DisallowInteraction = true,
                    ShowChatIcon = false,
                    ShowGemCount = true,
                    ShowQuestsMarker = false,
                    ShowSettingsButton = false
                };
                OverrideTopHudConfigSignal.Dispatch (topHudConfig);
            }
        }
    }
}
