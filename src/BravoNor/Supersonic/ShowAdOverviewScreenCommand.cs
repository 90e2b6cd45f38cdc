/*
 * Loads the ad overview screen as an overlay. It names the screen, adds its prefab path and sets a
 * top HUD config that shows the gem count while disallowing interaction.
 */
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.UI;

namespace BravoNor.Supersonic
{
    public class ShowAdOverviewScreenSignal : strange.extensions.signal.impl.Signal { }

    public class ShowAdOverviewScreenCommand : HeroesCommand
    {
        private const string SCREEN_PREFAB_PATH = "Prefabs/UI/Ads/AdOverviewScreen";

        [Inject] public ScreenLoader ScreenLoader { private get; set; }
        [Inject] public PrefabListLoadableScreen Screen { private get; set; }

        public override void Execute()
        {
            // Uses the view's SCREEN_NAME, which is the same name the mediator passes to
            // PopScreenByName.
            Screen.Name = AdOverviewScreenView.SCREEN_NAME;
            Screen.PrefabPaths.Add(SCREEN_PREFAB_PATH);
            // The HUD shows the gem count, which the ad rewards change, but does not allow
            // interaction with it.
            Screen.ScreenConfig.HudConfig = new TopHudConfig
            {
                ShowGemCount = true,
                DisallowInteraction = true
            };
            ScreenLoader.OverlayScreenAsync(Screen);
        }
    }
}
