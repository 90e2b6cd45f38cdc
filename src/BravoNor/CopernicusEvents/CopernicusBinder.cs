/*
 * Sets up the telemetry wiring for a StrangeIoC context in two steps. BindInjections registers
 * services, trackers and signals, and BindCommands maps signals to the commands that run when they
 * are dispatched. Almost every injection is a singleton marked CrossContext, so every context that
 * shares the cross-context injector gets the same instance. The download tracker and the data
 * merger both depend on these bindings: the tracker's start, failure and completion events reach
 * their command through the signal bound at 227, and the merger's injected client and payload
 * builder come from 159 and 210.
 */
using LanroNix.Copernicus;
using LanroNix.Utilities;
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.CopernicusEvents;
using BravoNor.DeckEditor;
using BravoNor.Game;
using BravoNor.Progression;
using BravoNor.PVP;
using BravoNor.Swrve;
using strange.extensions.command.api;
using strange.extensions.injector.api;

namespace BravoNor.CopernicusEvents
{
    /// <summary>
    /// Registers telemetry services and signals as cross-context singletons, and maps telemetry
    /// signals to their commands.
    /// </summary>
    public class CopernicusBinder: MvcsContextBinder
    {
        public CopernicusBinder()
        {
        }

        /// <summary>
        /// Builds a new binder on every call instead of caching one. The binder holds no fields, so
        /// separate instances bind exactly the same things.
        /// </summary>
        public static CopernicusBinder GetInstance()
        {
            return new CopernicusBinder();
        }

        /// <summary>
        /// Bind&lt;T&gt;() with no To binds the type to itself. ToSingleton creates one instance on
        /// first request and reuses it. CrossContext makes that instance visible to other contexts
        /// as well as this one.
        /// </summary>
        public override void BindInjections(IInjectionBinder injectionBinder)
        {
            // These interface bindings decide which implementation reaches any class that injects
            // the interface, so swapping a logger, persistor or sampling key provider only means
            // changing the To type here.
            injectionBinder.Bind<ICopernicusInitializer>().To<HeroesCopernicusInitializer>().ToSingleton().CrossContext();
            injectionBinder.Bind<ILog>().To<HeroesCopernicusLog>().ToSingleton().CrossContext();
            injectionBinder.Bind<IPersistor>().To<HeroesUnityFilePersistor>().ToSingleton().CrossContext();
            injectionBinder.Bind<SamplingKeyProvider>().To<DefaultSamplingKeyProvider>().ToSingleton().CrossContext();
            // Signals are shared singletons so that a dispatch from any context goes to the one
            // instance whose listeners and command bindings are attached.
            injectionBinder.Bind<InitializeCopernicusSignal>().ToSingleton().CrossContext();
            // Binding a type To itself has the same effect as leaving out To.
            injectionBinder.Bind<CopernicusFactory>().To<CopernicusFactory>().ToSingleton().CrossContext();
            // CopernicusDataMergerAndSender receives this client and calls SendMetric on it once
            // it has merged each payload.
            injectionBinder.Bind<CopernicusClient>().To<HeroesCopernicusClient>().ToSingleton().CrossContext();
            injectionBinder.Bind<CopernicusDataMergerAndSender>().To<CopernicusDataMergerAndSender>().ToSingleton().CrossContext();
            // Keep this as a single shared instance. Its Initialize subscribes listeners, so each
            // extra initialized tracker would send its own copy of every download event.
            injectionBinder.Bind<CopernicusAssetBundleDownloadTracker>().ToSingleton().CrossContext();
            injectionBinder.Bind<ReportUIBehaviorTelemetrySignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<SendCopernicusPvpRetrySignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<SendCopernicusGameCurrencyEventSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<CopernicusCrashPoster>().ToSingleton().CrossContext();

            injectionBinder.Bind<UIBehaviorTransitionStartSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<UIBehaviorTransitionEndSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<UIBehaviorTransitionTrackerReporterInterface>().To<UIBehaviorTransitionTrackerReporter>().ToSingleton().CrossContext();
            injectionBinder.Bind<UIBehaviorEntrySourceDecider>().ToSingleton().CrossContext();

            injectionBinder.Bind<PvpRewardsMetricsSender>().ToSingleton().CrossContext();

            injectionBinder.Bind<ReportTeamEditorEnteredForMetricsSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<ThrottleLookup>().ToSingleton().CrossContext();
            // This is the only binding here without ToSingleton, so each injection receives a new
            // instance.
            injectionBinder.Bind<IScreenPropertiesProvider>().To<UnityScreenPropertiesProvider>().CrossContext();

            injectionBinder.Bind<DailyBattleMetricsIdsProvider>().ToSingleton().CrossContext();
            injectionBinder.Bind<GameOverRewardsTrackerPayloadHolder>().ToSingleton().CrossContext();
            injectionBinder.Bind<ThrottleValueChangedSignal>().ToSingleton().CrossContext();

            // Which throttle overrider is bound is fixed once, at binding time. Builds with cheats
            // enabled read overrides from PlayerPrefs; other builds get an overrider that does
            // nothing.
            if (DefineReader.GetInstance().IsCheatsEnabled())
            {
                injectionBinder.Bind<ThrottleOverrider>().To<UnityPlayerPrefsThrottleOverrider>().ToSingleton().CrossContext();
            }
            else
            {
                injectionBinder.Bind<ThrottleOverrider>().To<NullThrottleOverrider>().ToSingleton().CrossContext();
            }

            // Game currency and UI behavior events each get a separate reporter, bound to an
            // interface in the same way as the services above.
            injectionBinder.Bind<IEa2GameCurrencyEventReporter>().To<Ea2GameCurrencyEventReporter>().ToSingleton().CrossContext();
            injectionBinder.Bind<IEa2UIBehaviorEventReporter>().To<Ea2UIBehaviorEventReporter>().ToSingleton().CrossContext();

            injectionBinder.Bind<EndCopernicusGameplayTrackingSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<SendCopernicusGameplayEventSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<RecordPveEloUpdateSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<RecordTurnCountForMetricsSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<RecordDecksForMetricsSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<RecordCardPlayedForMetricsSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<ICopernicusGameTimeTracker>().To<CopernicusGameTimeTracker>().ToSingleton().CrossContext();

            injectionBinder.Bind<CopernicusDeckEditorMetricsSender>().ToSingleton().CrossContext();
            injectionBinder.Bind<CopernicusDeckEditorMetricsTracker>().ToSingleton().CrossContext();

            // CopernicusDataMergerAndSender calls BuildBasePayload on this builder for every send
            // and merges the result into the event payload.
            injectionBinder.Bind<ICopernicusBasePayloadBuilder>().To<CopernicusBasePayloadBuilder>().ToSingleton().CrossContext();

            injectionBinder.Bind<CopernicusAppQuitSignal>().ToSingleton().CrossContext();
        }

        /// <summary>
        /// Command bindings are not singletons, so each dispatch of a signal creates and runs new
        /// instances of its bound commands.
        /// </summary>
        public override void BindCommands(ICommandBinder commandBinder)
        {
            commandBinder.Bind<InitializeCopernicusSignal>().To<InitializeCopernicusCommand>();
            commandBinder.Bind<ReportUIBehaviorTelemetrySignal>().To<SendCopernicusUIBehaviorCommand>();
            // Chained To calls bind several commands to the same signal. They are listed in the
            // order the binder runs them.
            commandBinder.Bind<SendCopernicusSessionStartEventSignal>().To<SendCopernicusSessionStartEventCommand>().To<SendCopernicusAppQuitPvpGameplayEventCommand>();
            // A funnel event also runs the tutorial-complete telemetry command, so both telemetry
            // paths fire from one dispatch.
            commandBinder.Bind<SendCopernicusFunnelEventSignal>().To<SendCopernicusFunnelEventCommand>().To<NimbleTelemetryTutorialCompleteCommand>();
            commandBinder.Bind<SendCopernicusGameCurrencyEventSignal>().To<SendCopernicusGameCurrencyEventCommand>();
            commandBinder.Bind<SendCopernicusQuestEventSignal>().To<SendCopernicusQuestEventCommand>();
            commandBinder.Bind<SendCopernicusFuQuestEventSignal>().To<SendCopernicusFuQuestEventCommand>();
            commandBinder.Bind<SendCopernicusEcommEventSignal>().To<SendCopernicusEcommEventCommand>();
            // CopernicusAssetBundleDownloadTracker dispatches this signal with events built by its
            // factory, so every download start, failure and completion event reaches this command.
            commandBinder.Bind<SendCopernicusAssetBundleDownloadEventSignal>().To<SendCopernicusAssetBundleDownloadEventCommand>();
            commandBinder.Bind<SendCopernicusPvpRetrySignal>().To<SendCopernicusPvpRetryCommand>();
            commandBinder.Bind<SendCopernicusCraftingEventSignal>().To<SendCopernicusCraftingEventCommand>();
            commandBinder.Bind<SendCopernicusSocialUserSignal>().To<SendCopernicusSocialUserEventCommand>();

            commandBinder.Bind<ReportTeamEditorEnteredForMetricsSignal>().To<ReportTeamEditorEnteredForMetricsCommand>();
            // Gameplay tracking end is triggered both here and by the ranked stars signal below,
            // which is why the command is named IfDone: it must tolerate being reached by either
            // path.
            commandBinder.Bind<EndCopernicusGameplayTrackingSignal>().To<EndCopernicusGameplayTrackingIfDoneCommand>();
            // As with the funnel event, a gameplay event runs two commands, the second being the
            // level-up telemetry command.
            commandBinder.Bind<SendCopernicusGameplayEventSignal>().To<SendCopernicusGameplayEventCommand>().To<NimbleTelemetryGameCompletedLevelUpCommand>();
            // Winning a game records ranked star rewards, which can lead on to the
            // RankedPvpStarsEarnedRecordedSignal binding at the end of this method.
            commandBinder.Bind<WinGameWebResponseReceivedSignal>().To<RecordApplicableRankedPvpStarRewardsCommand>();
            // An app pause or resume drives both PvP background tracking and the game time pause.
            commandBinder.Bind<AppPauseStatusChangedSignal>().To<TrackPvpBackgroundEventsCommand>().To<PauseOrResumeGameTimeTrackingForMetricsCommand>();
            commandBinder.Bind<RecordPveEloUpdateSignal>().To<RecordPveEloUpdateCommand>();
            commandBinder.Bind<CopernicusAppQuitSignal>().To<RecordAppQuitEndOfGameStateCommand>();
            commandBinder.Bind<RecordTurnCountForMetricsSignal>().To<RecordTurnCountForMetricsCommand>();
            commandBinder.Bind<RecordBlockForMetricsSignal>().To<RecordBlockForMetricsCommand>();
            commandBinder.Bind<DuplicatePlayReceivedSignal>().To<RecordDuplicatePlayReceivedForMetricsCommand>();
            commandBinder.Bind<RankedPvpStarsEarnedRecordedSignal>().To<EndCopernicusGameplayTrackingIfDoneCommand>();
        }
    }
}
