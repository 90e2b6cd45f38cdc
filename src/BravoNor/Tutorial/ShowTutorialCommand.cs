/*
 * Handles ShowTutorialSignal. The TutorialRequest carries the trigger, the base screen name and an
 * optional dismissal signal; the command puts the trigger's prefab path into an injected
 * OverlayTutorialLoadableScreen named "Tutorial" and overlays it asynchronously.
 */
using BravoNor.Application;
using BravoNor.Common;
using strange.extensions.signal.impl;

namespace BravoNor.Tutorial
{
    public class TutorialRequest
    {
        public TutorialTrigger TutorialTrigger;
        public string BaseScreenName;
        public Signal OnTutorialDismissed;
    }

    public class ShowTutorialSignal : Signal<TutorialRequest>
    {
    }

    public class ShowTutorialCommand : HeroesCommand
    {
        [Inject]
        public OverlayTutorialLoadableScreen Screen { private get; set; }
        [Inject]
        public ScreenLoader ScreenLoader { private get; set; }
        [Inject]
        public TutorialRequest TutorialRequest { private get; set; }

        public override void Execute()
        {
            StartTutorial(TutorialRequest.TutorialTrigger.GetTutorialViewPath(), TutorialRequest.BaseScreenName, TutorialRequest.OnTutorialDismissed);
        }

        private void StartTutorial(string tutorialPath, string baseScreenName, Signal onDismissed)
        {
            Screen.BaseScreenName = baseScreenName;
            Screen.OnTutorialDismissed = onDismissed;
            // TutorialBinder binds the screen per injection, so each command fills a new screen
            // instance and paths from earlier requests are not carried over.
            Screen.PrefabPaths.Add(tutorialPath);
            // OverlayTutorialViewMediator pops the screen by this name when the tutorial
            // completes.
            Screen.Name = "Tutorial";
            ScreenLoader.OverlayScreenAsync(Screen);
        }
    }
}
