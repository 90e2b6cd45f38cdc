/*
 * Shows the manual challenge screen. It configures the injected loadable screen with its prefab
 * path, no fade, a hidden top HUD, a fixed name and touch script disabled. It then pops every open
 * screen and shows this one.
 */
using BravoNor.Common;
using BravoNor.UI;
using strange.extensions.command.impl;
using strange.extensions.signal.impl;

namespace BravoNor.Social
{
    public class ShowManualChallengeScreenSignal : Signal
    {
    }

    public class ShowManualChallengeScreenCommand : Command
    {
        [Inject]
        public ScreenLoader ScreenLoader { private get; set; }

        [Inject]
        public PrefabListLoadableScreen Screen { private get; set; }

        public override void Execute()
        {
            Screen.PrefabPaths.Add("Prefabs/UI/ManualChallengeScreen");
            Screen.ScreenConfig = new ScreenConfig()
            {
                UseFade = false,
                HudConfig = TopHudConfig.HiddenConfig,
            };

            Screen.Name = "ChallengeHoldingTank";
            Screen.EnableTouchScript = false;

            ScreenLoader.PopAllAndShow(Screen);
        }
    }
}
