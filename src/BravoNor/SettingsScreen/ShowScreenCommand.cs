/*
 * Runs with a prefab path. It fills the injected loadable screen with that path, a derived name, a
 * fade and a hidden HUD, then overlays it asynchronously. When the screen reports itself visible,
 * it re-dispatches ScreenIsVisibleSignal, which unlocks ShowScreenButtonView.
 */
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.UI;
using strange.extensions.signal.impl;

namespace BravoNor.SettingsScreen
{
    public class ShowScreenCommand : HeroesCommand
    {
        [Inject]
        public ScreenLoader ScreenLoader { private get; set; }

        [Inject]
        public string PrefabLocation { private get; set; }

        [Inject]
        public ScreenIsVisibleSignal ScreenIsVisibleSignal { private get; set; }

        [Inject]
        public PrefabListLoadableScreen Screen { private get; set; }

        public override void Execute()
        {
            // Adds to whatever PrefabPaths already holds; the list is not cleared here.
            Screen.PrefabPaths.Add(PrefabLocation);
            // The name is the text after the last slash. For "UI/Screens/Credits", LastIndexOf
            // gives 10 and Substring(11) gives "Credits". With no slash, -1 + 1 = 0, so the whole
            // path is used.
            Screen.Name = PrefabLocation.Substring(PrefabLocation.LastIndexOf("/", System.StringComparison.Ordinal) + 1);
            // A new Signal replaces any earlier one, so HandleOnVisible is its only listener.
            Screen.OnVisibleSignal = new Signal();
            Screen.OnVisibleSignal.AddListener(HandleOnVisible);
            Screen.ScreenConfig = new ScreenConfig()
            {
                UseFade = true,
                HudConfig = TopHudConfig.HiddenConfig
            };

            ScreenLoader.OverlayScreenAsync(Screen);
        }

        private void HandleOnVisible()
        {
            ScreenIsVisibleSignal.Dispatch();
        }
    }
}
