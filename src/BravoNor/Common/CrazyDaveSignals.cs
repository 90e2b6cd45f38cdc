/*
 * Declares the signals that connect the message runner to the character view, and a binder that
 * registers them. Each signal is bound as a cross-context singleton, so the runner and the
 * mediator in different contexts share the same instances. The runner is bound cross-context
 * without ToSingleton, so each injection gets a new runner with its own message state. Two
 * mediator bindings attach the character view and the screen-space scrim view to their mediators.
 */
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.SceneManagement;
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.Game;
using BravoNor.Tutorial;

namespace BravoNor.Common
{
    public class CrazyDaveIntroCompleteSignal : Signal  { }
    public class CrazyDaveOutroCompleteSignal : Signal { }
    /// <summary>
    /// Carries the already-translated text to display.
    /// </summary>
    public class ShowCrazyDaveMessageSignal : Signal<string> { }
    public class ShowCrazyDaveSignal : Signal { }
    public class HideCrazyDaveSignal : Signal { }
    public class CrazyDaveTappedSignal : Signal { }
    public class ScrimHoleObjectClickedSignal : Signal {}
    public class ScrimHoleInvokeObjectClickActionSignal : Signal {}

    public class CrazyDaveBinder : BravoNor.Application.MvcsContextBinder
    {
        /// <summary>
        /// Builds a new binder on each call. Nothing is cached.
        /// </summary>
        public static CrazyDaveBinder GetInstance ()
        {
            return new CrazyDaveBinder ();
        }

        public override void BindInjections(strange.extensions.injector.api.IInjectionBinder binder)
        {
            binder.Bind<CrazyDaveIntroCompleteSignal>().ToSingleton().CrossContext();
            binder.Bind<CrazyDaveOutroCompleteSignal>().ToSingleton().CrossContext();
            binder.Bind<ShowCrazyDaveMessageSignal>().ToSingleton().CrossContext();
            binder.Bind<ShowCrazyDaveSignal>().ToSingleton().CrossContext();
            binder.Bind<HideCrazyDaveSignal>().ToSingleton().CrossContext();
            binder.Bind<CrazyDaveTappedSignal>().ToSingleton().CrossContext();
            binder.Bind<TutorialOverlayedSignal>().ToSingleton().CrossContext();
            binder.Bind<ScrimHoleObjectClickedSignal>().ToSingleton().CrossContext();
            binder.Bind<ScrimHoleInvokeObjectClickActionSignal>().ToSingleton().CrossContext();

            // Without ToSingleton, every class that injects CrazyDaveMessageRunner receives its
            // own instance.
            binder.Bind<CrazyDaveMessageRunner>().To<CrazyDaveMessageRunner>().CrossContext();
        }

        public override void BindMediators (strange.extensions.mediation.api.IMediationBinder binder)
		{
            binder.Bind<CrazyDaveView>().To<CrazyDaveViewMediator>();
            binder.Bind<ScreenSpaceScrimView>().To<ScreenSpaceScrimViewMediator>();
		}
    }
}
