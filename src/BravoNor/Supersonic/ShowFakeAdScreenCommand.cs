/*
 * Loads the FakeAd screen as an overlay from its prefab, with the top HUD hidden.
 */
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.UI;

namespace BravoNor.Supersonic
{
    public class ShowFakeAdScreenSignal : strange.extensions.signal.impl.Signal {}

    public class ShowFakeAdScreenCommand : HeroesCommand
    {
        /// <summary>
        /// Local name only. The screen's mediator closes it with an unnamed PopScreen.
        /// </summary>
        private const string SCREEN_NAME = "FakeAd";
        private const string SCREEN_PREFAB_PATH = "Prefabs/UI/Ads/FakeAdScreen";

        [Inject] public ScreenLoader ScreenLoader { private get; set; }
        [Inject] public PrefabListLoadableScreen Screen { private get; set; }

        public override void Execute()
        {
            Screen.Name = SCREEN_NAME;
            Screen.PrefabPaths.Add(SCREEN_PREFAB_PATH);
            Screen.ScreenConfig.HudConfig = TopHudConfig.HiddenConfig;
            ScreenLoader.OverlayScreenAsync(Screen);
        }
    }
}
