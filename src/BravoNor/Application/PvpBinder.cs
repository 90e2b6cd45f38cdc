/*
 * Sets up the PvP and matchmaking part of an MVCS context through three overrides. BindInjections
 * registers services, providers and signals. Most are singletons, and many are marked CrossContext
 * so that other contexts get the same binding. It then passes the raw injector to
 * MatchmakingClientBinder and PvpServerCommunicationBinder for their own bindings. BindMediators
 * pairs each view type with its mediator, and BindCommands maps signals to the commands run when
 * those signals are dispatched.
 */
using Assets.Scripts.Common;
using BravoNor.CopernicusEvents;
using BravoNor.Crashlytics;
using BravoNor.Game;
using BravoNor.Matchmaking;
using BravoNor.Multiplayer.Networking;
using BravoNor.Progression;
using BravoNor.PVP;
using BravoNor.SettingsScreen;
using strange.extensions.command.api;
using strange.extensions.injector.api;
using strange.extensions.mediation.api;

namespace BravoNor.Application
{
    public class PvpBinder : MvcsContextBinder
    {
        public PvpBinder()
        {
        }

        /// <summary>
        /// Returns a new binder on every call, not a shared one.
        /// </summary>
        public static PvpBinder GetInstance()
        {
            return new PvpBinder();
        }

        public override void BindInjections(IInjectionBinder injectionBinder)
        {
            // Singleton, but not marked CrossContext, so it is bound only within this context.
            injectionBinder.Bind<PvpDebugEntrySetBuilder>().ToSingleton();

            // Not a singleton, so each injection point gets its own factory, shared with other
            // contexts through CrossContext.
            injectionBinder
                .Bind<GameErrorMessageFactory>()
                .To<GameErrorMessageFactory>()
                .CrossContext();

            // Placed in its own method, with MatchmakingCompleteSignal as a cross-context
            // singleton, so a listener in another context hears dispatches made in this one.
            BindWithCrossContextForCopernicusTracking(injectionBinder);

            // The pinger and sender are bound to concrete classes without ToSingleton, so each
            // injection creates a new one.
            injectionBinder.Bind<Pinger>().To<AsynchPinger>().CrossContext();
            injectionBinder.Bind<PingSender>().To<WebRequestPingSender>().CrossContext();
            injectionBinder.Bind<MatchmakingErrorSignal>().CrossContext().ToSingleton();
            injectionBinder.Bind<MatchMakingWaitingSignal>().CrossContext().ToSingleton();
            injectionBinder.Bind<MatchmakingStateUpdateHandler>().To<UnityMatchmakingStateUpdateHandler>()
                .CrossContext();


            // The state machine is one instance within this context only, since it has no
            // CrossContext.
            injectionBinder.Bind<BasicStateMachine<Cancelable>>().To<BasicStateMachine<Cancelable>>().ToSingleton();

            injectionBinder.Bind<PvpModel>().To<PvpModel>().CrossContext().ToSingleton();

            injectionBinder.Bind<ServerRequestErrorLogger>().To<UnityServerRequestErrorLogger>().CrossContext()
                .ToSingleton();
            injectionBinder.Bind<PvpSelectionPersister>().ToSingleton().CrossContext();
            injectionBinder.Bind<PvpSelectionInitializer>().ToSingleton().CrossContext();
            // Not a singleton, so each injection gets a new screen object.
            injectionBinder.Bind<PvpModeSelectScreen>().To<PvpModeSelectScreen>();

            injectionBinder.Bind<PvpDataPersister>().ToSingleton().CrossContext();
            injectionBinder.Bind<PvpDataService>().ToSingleton().CrossContext();
            injectionBinder.Bind<PvpRewardsService>().ToSingleton().CrossContext();
            injectionBinder.Bind<PvpRankConfigService>().ToSingleton().CrossContext();
            injectionBinder.Bind<TierDataProvider>().ToSingleton().CrossContext();
            injectionBinder.Bind<PvpRankStarProvider>().ToSingleton().CrossContext();
            injectionBinder.Bind<PvpRankFrameProvider>().ToSingleton().CrossContext();
            injectionBinder.Bind<PvpRankIconProvider>().ToSingleton().CrossContext();
            injectionBinder.Bind<PvpRankViewDataProvider>().ToSingleton().CrossContext();
            // Unlike its neighbours, this provider is a singleton only within this context.
            injectionBinder.Bind<PvpModePlayButtonStateProvider>().ToSingleton();
            injectionBinder.Bind<PvpSamplingKeyProvider>().ToSingleton().CrossContext();
            injectionBinder.Bind<PvpRetryParametersFactory>().To<UnityPvpRetryParametersFactory>().ToSingleton().CrossContext();

            injectionBinder.Bind<PvpFactionSelection>().ToSingleton().CrossContext();
            injectionBinder.Bind<PvpIntroScreenLauncher>().CrossContext();
            injectionBinder.Bind<ConcedeButtonVisibilityController>().ToSingleton().CrossContext();
            injectionBinder.Bind<PvpAuthorityDecider>().To<UnityPvpAuthorityDecider>().ToSingleton().CrossContext();

            BindNameValidationDependencies(injectionBinder);

            // This signal is also bound to PingStatsReporterCommand in BindCommands, so
            // dispatching this shared instance runs that command.
            injectionBinder.Bind<PingStatsSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<PvPMatchProgressTracker>().ToSingleton().CrossContext();
            injectionBinder.Bind<PvpDataChangedSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<OpponentConcededSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<MatchmakingViewDismissedAfterErrorSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<WinGameWebResponseReceivedSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<PvpIntroLoadableScreen>().To<PvpIntroLoadableScreen>();
            // These binders receive the underlying injector rather than the injection binder.
            MatchmakingClientBinder.BindDependencies(injectionBinder.injector);
            PvpServerCommunicationBinder.BindDependencies(injectionBinder.injector);
        }

        private static void BindWithCrossContextForCopernicusTracking(IInjectionBinder injectionBinder)
        {
            injectionBinder.Bind<MatchmakingCompleteSignal>().ToSingleton().CrossContext();
        }

        private static void BindNameValidationDependencies(IInjectionBinder injectionBinder)
        {
            injectionBinder.Bind<OpponentNameUpdatedSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<PlayerNameSanitizer>().ToSingleton().CrossContext();
            injectionBinder.Bind<NimbleErrorChecker>().ToSingleton().CrossContext();
            // Not a singleton, so each injection gets a new request factory.
            injectionBinder.Bind<PlayerNameValidationRequestFactory>().CrossContext();
        }

        public override void BindMediators(IMediationBinder mediationBinder)
        {
            mediationBinder.Bind<MatchmakingView>().To<MatchmakingViewMediator>();
            mediationBinder.Bind<PvpModeSelectView>().To<PvpModeSelectViewMediator>();
            mediationBinder.Bind<PvpFactionSelectView>().To<PvpFactionSelectViewMediator>();
            mediationBinder.Bind<PvpIntroScreenButton>().To<PvpIntroScreenButtonMediator>();
            mediationBinder.Bind<PvpIntroScreenView>().To<PvpIntroScreenMediator>();
        }

        public override void BindCommands(ICommandBinder commandBinder)
        {
            // Each dispatch of a bound signal creates and runs a new instance of its command.
            commandBinder.Bind<SendMatchmakingRequestSignal>().To<MatchmakingStartCommand>();
            commandBinder.Bind<MatchmakingDismissedSignal>().To<MatchMakingDismissedCommand>();
            commandBinder.Bind<PingStatsSignal>().To<PingStatsReporterCommand>();
            commandBinder.Bind<OpponentConcededSignal>().To<RecordOpponentConcededEndOfGameStateCommand>();
        }
    }
}
