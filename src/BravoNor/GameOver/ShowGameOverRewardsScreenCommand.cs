/*
 * Shows the game-over rewards screen. It wraps the injected reward presentation, its title key and
 * the completion callback into a context on the injected screen. The HUD shows the gem count and
 * the collection icon but disallows interaction, and the screen fades in. The injected values
 * match the three parameters of ShowGameOverRewardsScreenSignal.
 */
using System;
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.UI;

namespace BravoNor.GameOver
{
    public class ShowGameOverRewardsScreenCommand : HeroesCommand
    {
        [Inject] public RewardPresentation Rewards { private get; set; }
        [Inject] public Action OnCompleteCallback { private get; set; }
        [Inject] public ShowGameOverRewardsPresentationType PresentationType { private get; set; }
        [Inject] public PrefabListLoadableScreenWithContext Screen { private get; set; }
        [Inject] public ScreenLoader ScreenLoader { private get; set; }

        public override void Execute()
        {
            // The callback is only stored in the context; this command never invokes it.
            Screen.Context = new GameOverRewardsViewContext
            {
                Rewards = Rewards,
                TitleLocKey = Rewards.TitleLocKey,
                OnCompleteCallback = OnCompleteCallback
            };

            Screen.Name = "GameOverRewards";
            Screen.PrefabPaths.Add("Prefabs/UI/GameOverRewardsScreen");
            Screen.ScreenConfig = new ScreenConfig()
                {
                    HudConfig = new TopHudConfig()
                    {
                        ShowGemCount = true,
                        ShowCollectionIcon = true,
                        DisallowInteraction = true
                    },
                    UseFade = true
                };

            // Only OverlayScreen overlays; any other presentation type, including the
            // ReplaceScreen that RewardsCoordinator passes, replaces the current screen.
            if (PresentationType == ShowGameOverRewardsPresentationType.OverlayScreen)
            {
                ScreenLoader.OverlayScreenAsync(Screen);
            }
            else
            {
                ScreenLoader.ReplaceScreenAsync(Screen);
            }
        }
    }
}
