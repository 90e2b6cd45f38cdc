/*
 * Builds and overlays the mini store. It fills the injected MiniStoreLoadableScreen with the
 * prefab path, name, request config and HUD settings, and copies the optional entry source and
 * behavior type from the config. It then has the screen loader overlay it on the current screen
 * rather than replace it.
 */
using BravoNor.Common;
using strange.extensions.command.impl;

namespace BravoNor.Store {
    /// <summary>
    /// Opens the Mini Store.
    /// This overlays a mini store over whatever screen is currently open.
    /// </summary>
    public class ShowMiniStoreCommand : Command {
        [Inject]
        public MiniStoreRequestConfig Config { private get; set; }
        [Inject]
        public ScreenLoader ScreenLoader { private get; set; }
        [Inject]
        public MiniStoreLoadableScreen Screen { private get; set; }

        public override void Execute () {
            Screen.PrefabPaths.Add ("Prefabs/UI/Store/MiniStore");
            Screen.Name = "MiniStore";
            Screen.MiniStoreRequestConfig = Config;
            Screen.ScreenConfig = new ScreenConfig { HudConfig = new UI.TopHudConfig {
                ShowChatIcon = false,
                ShowGemCount = true,
                ShowQuestsMarker = false,
                ShowSettingsButton = false,
                DisallowInteraction = true},
                UseFade = true,
                Presence = Social.HeroesPresenceKey.Store
            };
            // The nullable config values are applied only when set, so an unset UIBehaviorType
            // leaves the screen's MiniStore default in place.
            if (Config.ScreenEntrySource.HasValue) {
                Screen.ScreenEntrySource = Config.ScreenEntrySource.Value;
            }
            if (Config.UIBehaviorType.HasValue) {
                Screen.UIBehaviorType = Config.UIBehaviorType.Value; 
            }
                
            ScreenLoader.OverlayScreenAsync (Screen);
        }
    }
}
