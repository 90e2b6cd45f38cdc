/*
 * Wires the tutorial feature. ShowTutorialSignal runs ShowTutorialCommand, TutorialManager and the
 * adapter factory are shared singletons across contexts, and each OverlayTutorialView gets an
 * OverlayTutorialViewMediator. The loadable screen gets a new instance on each injection.
 */
using BravoNor.Application;

namespace BravoNor.Tutorial
{
    public class TutorialBinder : MvcsContextBinder
    {
        public static TutorialBinder GetInstance()
        {
            return new TutorialBinder();
        }
        public override void BindInjections(strange.extensions.injector.api.IInjectionBinder injectionBinder)
        {
            injectionBinder.Bind<OverlayTutorialLoadableScreen>().To<OverlayTutorialLoadableScreen>();
            injectionBinder.Bind<ShowTutorialSignal>().ToSingleton().CrossContext();
            // It is a singleton, so the manager's per-session seen list is shared by every context
            // and lasts as long as the manager instance.
            injectionBinder.Bind<TutorialManager>().ToSingleton().CrossContext();
            injectionBinder.Bind<TutorialTriggerAdapterFactory>().ToSingleton().CrossContext();
        }

        public override void BindCommands(strange.extensions.command.api.ICommandBinder commandBinder)
        {
            commandBinder.Bind<ShowTutorialSignal>().To<ShowTutorialCommand>();
        }

        public override void BindMediators(strange.extensions.mediation.api.IMediationBinder mediationBinder)
        {
            mediationBinder.Bind<OverlayTutorialView>().To<OverlayTutorialViewMediator>();
        }
    }
}
