/*
 * Hides the init screen, unloads unused assets, then signals the screen that follows the splash.
 * The steps run as a coroutine on the injected routine runner.
 */
namespace BravoNor.SplashScreen
{
    using System.Collections;

    using BravoNor.Common;
    using BravoNor.Application;
    using BravoNor.Game;
    using BravoNor.Engine.Utilities;

    public class HideInitScreenCommand : TimedCommand
    {
        [Inject] public HideInitScreenSignal HideIntroScreenSignal { private get; set; }
        [Inject] public ResourceLoader Resources { private get; set; }
        [Inject] public IRoutineRunner RoutineRunner { private get; set; }
        [Inject] public ShowWhateverIsAfterTheSplashScreenSignal ShowWhateverIsAfterTheSplashScreenSignal { private get; set; }

        protected override void OnExecute()
        {
            RoutineRunner.StartCoroutine(this.HideInitScreenAndShowWhatsNext());
        }

        IEnumerator HideInitScreenAndShowWhatsNext()
        {
            // Retain keeps the command alive across the yielded frames until Release at the end.
            Retain();

            HideIntroScreenSignal.Dispatch();

            // Waiting one frame lets the Object.Destroy triggered by the hide signal complete,
            // since Unity defers it to the end of the frame, before assets are unloaded.
            yield return null;
            yield return Resources.UnloadUnusedAssets();

            ShowWhateverIsAfterTheSplashScreenSignal.Dispatch();

            Release();
        }
    }
}
