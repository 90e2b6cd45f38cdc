/*
 * Shows the challenge holding-tank screen for the injected ChallengeState. The screen gets the
 * holding-tank prefab, a context wrapping the challenge state, and a config with no fade, a hidden
 * top HUD and in-game PvP presence. The loader then pops every screen and shows this one.
 */
using IxlaRia;
using BravoNor.Common;
using BravoNor.Game;
using strange.extensions.command.impl;
using ScreenLoader = BravoNor.Common.ScreenLoader;

namespace BravoNor.PVP
{
    public class StartChallengeGameCommand : Command
    {
        [Inject]
        public ChallengeState ChallengeState { private get; set; }

        [Inject]
        public ScreenLoader ScreenLoader { private get; set; }

        [Inject]
        public PrefabListLoadableScreenWithContext Screen { private get; set; }

        [Inject]
        public Social.SocialService SocialService { private get; set; }


        public override void Execute()
        {
            AddPrefabPath();
            AddScreenContext();
            AddScreenConfig();

            // AddOnce closes all social screen views the first time the screen is fully shown,
            // after which the listener is dropped.
            Screen.OnScreenFullyShownSignal.AddOnce(SocialService.CloseAllSocialScreenViews);
            Screen.Name = "ChallengeHoldingTank";
            Screen.EnableTouchScript = false;
            ScreenLoader.PopAllAndShow(Screen);
        }

        private void AddPrefabPath()
        {
            Screen.PrefabPaths.Add("Prefabs/UI/ChallengeHoldingTank");
        }

        private void AddScreenContext()
        {
            Screen.Context = new Social.ChallengeHoldingTankConfig
            {
                ChallengeState = ChallengeState,
            };
        }

        private void AddScreenConfig()
        {
            Screen.ScreenConfig = new ScreenConfig
            {
                UseFade = false,
                HudConfig = UI.TopHudConfig.HiddenConfig,
                Presence = Social.HeroesPresenceKey.GamePvp
            };
        }
    }
}
