/*
 * Replaces the current screen with the earned-all-silver screen. The screen fades in, and its HUD
 * shows the gem count but disallows interaction.
 */
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.UI;

namespace BravoNor.GameOver
{
    public class ShowNoMoreSilverRewardsScreenCommand : HeroesCommand
    {
        [Inject] public ScreenLoader ScreenLoader { private get; set; }
        [Inject] public PrefabListLoadableScreen Screen { private get; set; }

        public override void Execute()
        {
            Screen.PrefabPaths.Add("Prefabs/UI/EarnedAllSilverScreen");
            Screen.Name = "EarnedAllSilver";
            Screen.ScreenConfig = new ScreenConfig()
                {
                    HudConfig = new TopHudConfig()
                    {
                        ShowGemCount = true,
                        DisallowInteraction = true
                    },
                    UseFade = true
                };

            // Asynchronous, so the command returns before the screen is visible.
            ScreenLoader.ReplaceScreenAsync(Screen);
        }
    }
}
