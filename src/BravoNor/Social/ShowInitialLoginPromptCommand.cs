/*
 * Opens the initial login prompt as a blocking overlay. The action carried by
 * ShowInitialLoginPromptSignal is passed along as the screen context.
 */
using System;
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.Identity;
using BravoNor.UI;
using strange.extensions.command.impl;

namespace BravoNor.Social
{
    public class ShowInitialLoginPromptCommand : Command
    {
        [Inject]
        public Action OnPromptHandledAction { private get; set; }

        [Inject]
        public ScreenLoader ScreenLoader { private get; set; }

        [Inject]
        public PrefabListLoadableScreenWithContext Screen { private get; set; }

        public override void Execute()
        {
            Screen.PrefabPaths.Add("Prefabs/UI/InitialLoginPrompt");
            Screen.Context = OnPromptHandledAction;
            // The prompt is shown without a fade and with the top HUD hidden, and the screen's
            // presence is set to busy.
            Screen.ScreenConfig = new ScreenConfig
            {
                UseFade = false,
                HudConfig = TopHudConfig.HiddenConfig,
                Presence = HeroesPresenceKey.Busy,
            };
            Screen.Name = "InitialLoginPrompt";
            Screen.EnableTouchScript = false;

            ScreenLoader.OverlayScreenBlocking(Screen);
        }
    }
}
