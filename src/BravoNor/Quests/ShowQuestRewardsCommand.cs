/*
 * Plays a reward presentation over an empty overlay and then reports back. The command overlays a
 * faded empty screen and hands the rewards to RewardsCoordinator; when the coordinator signals
 * completion, it pops the overlay, runs the caller's callback and releases itself.
 */
using BravoNor.Common;
using BravoNor.Application;
using System;
using BravoNor.Game;
using BravoNor.GameOver;
using BravoNor.Social;

namespace BravoNor.Quests
{
    public class ShowQuestRewardsSignal : strange.extensions.signal.impl.Signal<RewardPresentation, Action>
    {
    }

    public class ShowQuestRewardsCommand : HeroesCommand
    {
        [Inject]
        public RewardPresentation Rewards { private get; set; }
        [Inject] 
        public Action Callback { private get; set; }
        [Inject]
        public PrefabListLoadableScreen EmptyScreen { private get; set; }
        [Inject]
        public ScreenLoader ScreenLoader { private get; set; }
        [Inject]
        public RewardsCoordinator RewardsCoordinator { private get; set; }
        
        public override void Execute()
        {
            // Retain keeps the command alive until HandleRewardCompleted calls Release.
            Retain();
            ShowOverlay();
            RewardsCoordinator.Start(Rewards, HandleRewardCompleted);
        }

        private void ShowOverlay()
        {
            EmptyScreen.Name = "EmptyOverlay";
            EmptyScreen.ScreenConfig = new ScreenConfig { UseFade = true };
            EmptyScreen.PrefabPaths.Add("Prefabs/UI/EmptyOverlay");
            ScreenLoader.OverlayScreenAsync(EmptyScreen);
        }

        private void HandleRewardCompleted()
        {
            // The overlay is popped before the callback, so the caller continues with it already
            // gone.
            ScreenLoader.PopScreen();
            Callback();
            Release();
        }
    }
}
