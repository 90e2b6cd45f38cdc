/*
 * Starts the landing-screen store tutorial as an overlay screen. It first overrides the top HUD so
 * only the gem count shows and HUD input is blocked, then disables input on the current top
 * screen. It then loads the two tutorial prefabs into the shared injected loadable screen and
 * overlays it. The start signal fires once the screen loader reports its transition complete.
 */
using BravoNor.Common;
using BravoNor.UI;


namespace BravoNor.Store
{
    public class StoreTutorialScreenManager
    {
        [Inject]
        public ScreenLoader ScreenLoader
        {
            private get;
            set;
        }

        [Inject]
        public PrefabListLoadableScreen PrefabListLoadableScreen
        {
            private get;
            set;
        }

        [Inject]
        public LandingScreenStoreTutorialStartSignal ScreenLoadFinishedSignal
        {
            private get;
            set;
        }

        [Inject]
        public OverrideTopHudConfigSignal OverrideTopHudConfigSignal
        {
            private get;
            set;
        }

        public virtual void ShowLandingScreenTutorial()
        {
            ShowStoreTutorialHud();

            ScreenLoader.DisableInteractionOnTopScreen();

            var screen = CreateLoadableScreenForLandingScreenStoreTutorial();
            // Subscribed before the overlay is requested so the completion cannot be dispatched
            // before anyone listens. AddOnce detaches it after one dispatch, so repeated runs do
            // not stack handlers.
            ScreenLoader.OnTransitionCompleteSignal.AddOnce(ScreenLoadFinishedSignal.Dispatch);
            ScreenLoader.OverlayScreenAsync(screen);
        }

        private void ShowStoreTutorialHud()
        {
            var overrideConfig =  new TopHudConfig
            {
                DisallowInteraction = true,
                ShowGemCount = true,
                ShowQuestsMarker = false,
                ShowChatIcon = false,
                ShowSettingsButton = false
            };

            OverrideTopHudConfigSignal.Dispatch(overrideConfig);
        }

        /// <summary>
        /// Reconfigures the injected screen instance in place. The paths are cleared first so a
        /// second call does not load the prefabs twice.
        /// </summary>
        private LoadableScreen CreateLoadableScreenForLandingScreenStoreTutorial()
        {

            PrefabListLoadableScreen.Name = "LandingScreenStoreTutorial";
            PrefabListLoadableScreen.PrefabPaths.Clear();
            PrefabListLoadableScreen.PrefabPaths.Add("Prefabs/FTUE/LandingScreenStoreTutorial");
            PrefabListLoadableScreen.PrefabPaths.Add("Prefabs/FTUE/CrazyDaveLandingScreenStoreTutorial");

            return PrefabListLoadableScreen;
        }
    }
}
