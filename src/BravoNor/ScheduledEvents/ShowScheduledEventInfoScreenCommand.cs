/*
 * Defines an empty signal and a command that fills an injected loadable screen with one prefab
 * path, a name and a screen config, then passes it to the screen loader as an overlay.
 */
using BravoNor.Common;
using BravoNor.UI;
using strange.extensions.command.impl;
using strange.extensions.signal.impl;

namespace BravoNor.ScheduledEvents
{
    /// <summary>
    /// Declares no parameters, so dispatching it carries no data.
    /// </summary>
    public class ShowScheduledEventInfoScreenSignal : Signal
    {
    }

    /// <summary>
    /// Opens the event info screen as a blocking overlay with a fade and the top HUD hidden.
    /// </summary>
    public class ShowScheduledEventInfoScreenCommand : Command
    {
        #region Data
        [Inject]
        public PrefabListLoadableScreen Screen { private get; set; }
        #endregion
        #region Injects
        [Inject]
        public ScreenLoader ScreenLoader { private get; set; }
        #endregion
        public override void Execute()
        {
            // Add appends to whatever paths the injected screen already holds. Path, name and
            // config are all set before the loader call at the end, which receives the screen
            // object as it stands.
            Screen.PrefabPaths.Add("Prefabs/UI/ScheduledEventInfoScreen");
            Screen.Name = "ScheduledEventInfo";
            Screen.ScreenConfig = new ScreenConfig()
            {
                UseFade = true,
                HudConfig = TopHudConfig.HiddenConfig
            };
            ScreenLoader.OverlayScreenBlocking(Screen);
        }
    }
}
