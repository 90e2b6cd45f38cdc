/*
 * Registers the screen-loading services with the StrangeIoC injection, mediation and command
 * binders so that every context shares them. The factories, the transition queue, the ScreenLoader
 * implementation, the state recorder and the screen-flow signals are bound as cross-context
 * singletons. The loadable-screen types are bound without ToSingleton, so each injection builds a
 * new instance. Two layer views get mediators, and ReadyToShowScreenSignal drives a fixed sequence
 * of three commands.
 */
using BravoNor.Application;
using BravoNor.Tutorial;
using BravoNor.Inventory;
using BravoNor.UI;
using BravoNor.AgeGate;

namespace BravoNor.Common
{
    public class ScreenLoaderBinder : MvcsContextBinder
    {
        /// <summary>
        /// Returns a new binder on every call rather than a shared instance, so two callers get two
        /// separate objects.
        /// </summary>
        public static ScreenLoaderBinder GetInstance()
        {
            return new ScreenLoaderBinder();
        }

        public override void BindInjections(strange.extensions.injector.api.IInjectionBinder injectionBinder)
        {
            injectionBinder.Bind<ScreenTransitionFactory>().ToSingleton().CrossContext();
            injectionBinder.Bind<ScreenTransitionQueue>().ToSingleton().CrossContext();
            injectionBinder.Bind<ScreenTransitionViewFactory>().ToSingleton().CrossContext();

            injectionBinder.Bind<ScreenLoadingStrategyFactory>().ToSingleton().CrossContext();
            injectionBinder.Bind<ScreenRequestFactory>().ToSingleton().CrossContext();

            // Callers ask for the ScreenLoader abstraction and receive ScreenLoaderImpl as one
            // shared instance, so its ScreenGrid is the single screen stack seen by every context.
            injectionBinder.Bind<ScreenLoader>().To<ScreenLoaderImpl>().ToSingleton().CrossContext();

            injectionBinder.Bind<ScreenStackStateRecorder>().ToSingleton().CrossContext();

            injectionBinder.Bind<EnableScreenInputBlockerSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<BlockingDialogDismissedSignal>().ToSingleton().CrossContext();

            injectionBinder.Bind<PrefabListLoadableScreen>().To<PrefabListLoadableScreen>().CrossContext();
            injectionBinder.Bind<PrefabListLoadableScreenWithContext>().To<PrefabListLoadableScreenWithContext>().CrossContext();
            injectionBinder.Bind<GenericYesNoMessageLoadableScreen>().To<GenericYesNoMessageLoadableScreen>().CrossContext();
            injectionBinder.Bind<GenericMessageBoxScreen>().To<GenericMessageBoxScreen>().CrossContext();

            // ScreenLoaderImpl injects the started, ready, fade and add-to-layer signals, and
            // ScreenLoadingStrategyFactory injects the Yes and No load-finished signals, all of
            // which are bound by these two helpers.
            BindScreenTransitionSignals(injectionBinder);
            BindLayerViewSignals(injectionBinder);
        }

        private static void BindLayerViewSignals(strange.extensions.injector.api.IInjectionBinder injectionBinder)
        {            
            injectionBinder.Bind<SetFadeStateSignal>().ToSingleton().CrossContext();

            injectionBinder.Bind<AddScreenToLayerSignal>().ToSingleton().CrossContext();
        }

        private static void BindScreenTransitionSignals(strange.extensions.injector.api.IInjectionBinder injectionBinder)
        {
            injectionBinder.Bind<StartedTransitionToScreenSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<ReadyToShowScreenSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<YesLoadFinishedSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<NoLoadFinishedSignal>().ToSingleton().CrossContext();
        }

        public override void BindMediators(strange.extensions.mediation.api.IMediationBinder mediationBinder)
        {
            mediationBinder.Bind<FadeLayersView>().To<FadeLayersViewMediator>();
            mediationBinder.Bind<LayersView>().To<LayersViewMediator>();
        }

        public override void BindCommands(strange.extensions.command.api.ICommandBinder commandBinder)
        {
            // InSequence runs the three commands one after another on each ReadyToShowScreenSignal
            // dispatch, which ScreenLoaderImpl raises right after placing a newly shown screen on
            // its layer.
            commandBinder.Bind<ReadyToShowScreenSignal>().To<RegisterGUIWithSoundGeneratorCommand>().To<LandingScreenLoadedCommand>().To<TutorialTriggerCommand>().InSequence();
        }
    }
}
