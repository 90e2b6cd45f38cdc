using System.Collections.Generic;
using BravoNor.Common;
using BravoNor.UI;
using strange.extensions.command.impl;

namespace BravoNor.Store {

    /// <summary>
    /// Dispatched when we want to show the pack preview dialog across the screen.
    /// Shows the dialog with no display follow-up action (like returning to the store screen).
    /// </summary>
    public class ShowPackPreviewScreenCommand : Command {
        [Inject]
        public List<string> PackIds { private get; set; }
        [Inject]
        public PrefabListLoadableScreenWithContext Screen { private get; set; }
        [Inject]
        public ScreenLoader ScreenLoader { private get; set; }

        public override void Execute () {
            Screen.PrefabPaths.Add ("Prefabs/UI/PackPreviewScreen");
            Screen.Name = "PackPreviewScreen";
            Screen.ScreenConfig = new ScreenConfig {
                HudConfig = TopHudConfig.HiddenConfig,
                UseFade = true
            };
            // Pack ids are copied into the context, so later changes to the signal's list do not
            // affect it.
            PackPreviewScreenContext context = new PackPreviewScreenContext ();
            context.PackIds.AddRange (PackIds);
            Screen.Context = context;

            // This only shows the preview as an overlay; nothing is chained to run after it
            // closes.
            ScreenLoader.OverlayScreenAsync (Screen);
        }
    }
}
