/*
 * Registers the progression feature with the MVCS context: service types mapped to
 * implementations, two views paired with mediators, and one signal wired to a command. Most
 * services are singletons marked cross-context, so other contexts share one instance. The
 * persister, the node config grabber and the loadable screen are not singletons, and the
 * play-button state provider is a singleton within this context only. GetInstance returns a new
 * binder on each call.
 */
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.Core.Services;
using BravoNor.Game;
using BravoNor.GameOver;
using BravoNor.HeadQuarters;
using BravoNor.ProgressionScreen;
using strange.extensions.command.api;
using strange.extensions.injector.api;
using strange.extensions.mediation.api;

namespace BravoNor.Progression
{
    public class ProgressionBinder :
        MvcsContextBinder
    {
        public static ProgressionBinder GetInstance()
        {
            return new ProgressionBinder();
        }

        public override void BindInjections(IInjectionBinder injectionBinder)
        {
            injectionBinder.Bind<ProgressionDataService>().To<UnityProgressionDataService>().ToSingleton().CrossContext();
            // Bound without ToSingleton, so each injection of the persister gets its own instance.
            injectionBinder.Bind<LocalPvEProgressPersister>().To<LocalPvEProgressPersister>();
            injectionBinder.Bind<PvEProgressTracker>().To<UserTagPveProgressTracker>().ToSingleton().CrossContext();
            injectionBinder.Bind<FunnelProgressTracker>().ToSingleton().CrossContext();
            injectionBinder.Bind<FunnelProgressPersister>().ToSingleton().CrossContext();
            injectionBinder.Bind<ProgressionUtility>().To<ProgressionUtilityImpl>().ToSingleton().CrossContext();
            injectionBinder.Bind<ProgressionNavigationStack>().ToSingleton().CrossContext();
            injectionBinder.Bind<ProgressionNavigationModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<NodeDataService>().To<JsonNodeDataService>().ToSingleton().CrossContext();
            // Cross-context but not a singleton, so each consumer gets its own grabber.
            injectionBinder.Bind<CurrentNodeConfigGrabber>().To<GameConfigCurrentNodeConfigGrabber>().CrossContext();
            injectionBinder.Bind<NodeCardRewardsFactory>().To<PostGameConfigCardsNodeCardsRewardsFactory>().ToSingleton().CrossContext();
            injectionBinder.Bind<ProgressionLoadableScreen>().To<ProgressionLoadableScreen>();
            // Singleton without CrossContext, so it is shared only inside this context.
            injectionBinder.Bind<ProgressionScreenPlayButtonStateProvider>().ToSingleton();
        }

        public override void BindMediators(IMediationBinder mediationBinder)
        {
            mediationBinder.Bind<ProgressionMapView>().To<ProgressionMapViewMediator>();
            mediationBinder.Bind<ProgressionScreenView>().To<ProgressionScreenViewMediator>();
        }

        public override void BindCommands(ICommandBinder commandBinder)
        {
            // Each dispatch of this signal runs a new instance of the command.
            commandBinder.Bind<ShowWhatsAfterProgressionScreenSignal>().To<ShowWhatsAfterProgressionScreenCommand>();
        }
    }
}
