/*
 * Opens the PvP intro screen as a faded overlay with the top HUD hidden, either on request or once
 * per user as a first-time tutorial. The seen flag is a UserService tag that is set and saved
 * before the screen is shown.
 */
using BravoNor.Common;
using BravoNor.Engine.Data;
using BravoNor.Identity;
using BravoNor.UI;
using strange.extensions.injector.api;
using UnityEngine;

namespace BravoNor.PVP
{
    public class PvpIntroScreenLauncher
    {
        public const string PREFAB_PATH = "Prefabs/UI/PvPIntroScreen";

        [Inject]
        public ScreenLoader ScreenLoader { private get; set; }

        [Inject]
        public UserService UserService { private get; set; }
        
        [Inject]
        public IInjectionBinder InstanceFactory { private get; set; }

        public void ShowFirstTimePvpTutorial()
        {
            int hasSeenVal = UserService.GetTagValue(UserTag.HasSeenPvpIntro);
            bool hasSeenPvpIntro = hasSeenVal > 0;
            // A tag of 0 leads to setting it to 1, saving and showing the screen with the intro
            // animation; any positive value returns without showing anything.
            if (!hasSeenPvpIntro)
            {
                UserService.Tag(UserTag.HasSeenPvpIntro, 1);
                UserService.Save();
                ShowPvpIntroScreen(true);
            }
        }

        public void ShowPvpIntroScreen(bool playIntroAnimation = false)
        {
            var loadableScreen = InstanceFactory.GetInstance<PvpIntroLoadableScreen>();
            loadableScreen.PrefabPaths.Add(PREFAB_PATH);
            // PvpIntroScreenMediator pops the screen by this same name, so the two strings must
            // match.
            loadableScreen.Name = "PvpIntro";
            loadableScreen.ScreenConfig = new ScreenConfig
            {
                HudConfig = TopHudConfig.HiddenConfig,
                FadeAlpha = ScreenConfig.DarkerFadeAlpha,
                UseFade = true
            };
            loadableScreen.PlayIntroAnimation = playIntroAnimation;
            ScreenLoader.OverlayScreenAsync(loadableScreen);
        }
    }
}
