/*
 * Registers everything a match context needs with the StrangeIoC binders: type-to-implementation
 * injections, view-to-mediator pairs and signal-to-command chains. MapCommonBindings fills the
 * injection, mediation and command binders in that order. Partway through the injection step it
 * calls the abstract BindServices, so a derived mapper can add its own services. A separate call
 * to MapRegularGameInitializationBindings or MapTestGameInitializationBindings builds the one-shot
 * command sequence that runs when the context-started signal fires; that sequence loads the board,
 * applies match-type configuration and finishes setup. The only shared state is the context passed
 * to the constructor. A build define decides whether performance tracking is bound, and the
 * platform decides which hand and board mediators are used.
 */
using System;
using BravoNor.DailyBattle;
using BravoNor.GameOver;
using BravoNor.Inventory;
using BravoNor.ScheduledEvents;
using BravoNor.AutomationServer;
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.CopernicusEvents;
using BravoNor.Core;
using BravoNor.Core.AI;
using BravoNor.Core.Application;
using BravoNor.Core.Services;
using BravoNor.Core.Utilities;
using BravoNor.Draper;
using BravoNor.Engine;
using BravoNor.Engine.Utilities;
using BravoNor.HeroLevels;
using BravoNor.Progression;
using BravoNor.Quests;
using BravoNor.Utilities;
using BravoNor.PVP;
using strange.extensions.command.api;
using strange.extensions.command.impl;
using strange.extensions.context.impl;
using strange.extensions.injector.api;
using strange.extensions.mediation.api;
using strange.framework.api;
using BravoNor.Engine.Performance;

namespace BravoNor.Game {
   /// <summary>
   /// Derived mappers must supply BindServices and may override MapInjectionBindings,
   /// MapCommandBindings or BindStartGameCommands to change what a game variant binds.
   /// </summary>
   public abstract class GameContextMapper {
      /// <summary>
      /// Context whose injection, mediation and command binders every mapping method writes into.
      /// </summary>
      private readonly MVCSContext Context;

      /// <summary>
      /// Only stores the context; nothing is bound until one of the public mapping methods is
      /// called.
      /// </summary>
      protected GameContextMapper(MVCSContext context) {
         Context = context;
      }

      public void MapCommonBindings() {
         // Shared mediation pairs go in first, ahead of this game's own injection, mediation and
         // command bindings.
         BravoNor.Application.CommonMediationBindings.AddCommonBindings(Context.mediationBinder);

         MapInjectionBindings(Context.injectionBinder);
         MapMediationBindings(Context.mediationBinder);
         MapCommandBindings(Context.commandBinder);

         // Turn-timer bindings are added last and receive the whole context rather than a single
         // binder.
         new TurnTimerBinder().Bind(Context);
      }

      /// <summary>
      /// Maps injection bindings common to games and test games.
      /// </summary>
      protected virtual void MapInjectionBindings(IInjectionBinder injectionBinder) {
         // Steps run in order: shared view injectables, the core game bindings, history
         // processing, derived services, game signals, quest bindings, then the long list of types
         // below. GameBinder gets the card data provider and database through
         // BuildExternalDependencies, so those two must already be bound in the context before
         // MapCommonBindings is called.
         CommonContextViewInjectableBindings.AddBindings(injectionBinder);

         // The RNG seed is the current local time in ticks, cast from a non-negative long to
         // ulong, so matches started at different moments get different seeds.
         GameBinder.AddConfiguredBindings(injectionBinder.injector, BuildExternalDependencies(),
            new SystemBindingConfig { RngSeed = (ulong) DateTime.Now.Ticks }
         );

         HistoryProcessorBinder.AddBindings(injectionBinder);

         // Derived classes add their command services here, after the core game and history
         // bindings and before signals and quests.
         BindServices(injectionBinder);

         GameSignalBinder.AddBindings(injectionBinder);

         new InGameQuestBinder().Bind(Context);

         // From here on, ToSingleton means the binder hands out one shared instance within this
         // context, while a plain To binding builds a new instance for each injection.
         injectionBinder.Bind<CardReleaseBehaviorFactory>().To<CardReleaseBehaviorFactory>();
         injectionBinder.Bind<CardEntityStringFormatter>().To<UnityCardEntityStringFormatter>();
         injectionBinder.Bind<EntityStringFormatter>().To<DefaultEntityStringFormatter>();
         // ToValue binds the instance that TweenFactory.GetInstance returns at mapping time, so
         // every injection receives that same object.
         injectionBinder.Bind<TweenFactory>().ToValue(TweenFactory.GetInstance());
         injectionBinder.Bind<DamageVisualUtility>().ToSingleton();
         injectionBinder.Bind<LocalCardChecker>().ToSingleton();
         injectionBinder.Bind<DeckDataFinder>().ToSingleton();
         injectionBinder.Bind<MulliganChecker>().ToSingleton();
         injectionBinder.Bind<MulliganTracker>().ToSingleton();
         injectionBinder.Bind<MulliganEnder>().ToSingleton();
         injectionBinder.Bind<CardViewMapper>().ToSingleton();
         injectionBinder.Bind<CardTextGenerator>().To<CardTextGenerator>().ToSingleton();
         injectionBinder.Bind<BoardFactionShellNameDecider>().To<BoardFactionShellNameDecider>();
         injectionBinder.Bind<BoardAssetBundlePathCreator>().ToSingleton();
         injectionBinder.Bind<FilePaths>().ToSingleton();
         injectionBinder.Bind<FileSystem>().To<FileSystemImpl>();
         injectionBinder.Bind<GameModel>().ToSingleton();
         injectionBinder.Bind<FullScreenAnimationModel>().ToSingleton();
         injectionBinder.Bind<FullScreenStartedSignal>().ToSingleton();
         injectionBinder.Bind<FullScreenStoppedSignal>().ToSingleton();
         injectionBinder.Bind<FinalBlowEffectAnimationStartedSignal>().ToSingleton();
         injectionBinder.Bind<CardViewDeleter>().ToSingleton();
         injectionBinder.Bind<HeroViewFactory>().ToSingleton();
         injectionBinder.Bind<CardGuidFinder>().ToSingleton();
         injectionBinder.Bind<AudioEventParametersFactory>().ToSingleton();
         injectionBinder.Bind<SoundEventNameBuilderFactory>().ToSingleton();
         injectionBinder.Bind<SoundEventParametersBuilderFactory>().ToSingleton();
         injectionBinder.Bind<CardAbilityToToolTipMapper>().ToSingleton();

         injectionBinder.Bind<LaneDataAssigner>().ToSingleton();
         injectionBinder.Bind<LaneViewFinder>().ToSingleton();
         injectionBinder.Bind<PlayerDataAssigner>().ToSingleton();
         injectionBinder.Bind<PressedCardViewHandler>().ToSingleton();

         injectionBinder.Bind<DragModel>().ToSingleton();
         injectionBinder.Bind<HandController>().To<CardInHandController>();
         injectionBinder.Bind<CardInspectabilityChecker>().ToSingleton();
         injectionBinder.Bind<CardInspectionUtilities>().ToSingleton();
         injectionBinder.Bind<GravestoneInspectionModel>().ToSingleton();
         injectionBinder.Bind<TargetSelectionModel>().ToSingleton();

         injectionBinder.Bind<EntityViewMapper>().ToSingleton();
         injectionBinder.Bind<NonEntityViewMapper>().ToSingleton();

         injectionBinder.Bind<EffectAnimationFactory>().ToSingleton();
         injectionBinder.Bind<SequencedEffectAnimation>().To<SequencedEffectAnimation>();
         injectionBinder.Bind<EventActionSequencedEffectAnimation>().To<EventActionSequencedEffectAnimation>();
         injectionBinder.Bind<DrawAllCardsAnimation>().To<DrawAllCardsAnimation>();
         injectionBinder.Bind<EffectAnimationQueue>().ToSingleton();

         injectionBinder.Bind<SourceEffectTagAnimationFactory>().ToSingleton();
         injectionBinder.Bind<TargetEffectTagAnimationFactory>().ToSingleton();
         injectionBinder.Bind<SoundEventExecutor>().ToSingleton();

         injectionBinder.Bind<ViewEntityOverlapFinder>().ToSingleton();

         injectionBinder.Bind<TriggeredAbilityAnimationFactory>().ToSingleton();
         injectionBinder.Bind<DrawAllCardAnimationFactory>().ToSingleton();
         injectionBinder.Bind<DrawSuperpowerAnimationFactory>().ToSingleton();
         injectionBinder.Bind<AnimationEventActionFactory>().ToSingleton();
         injectionBinder.Bind<DamageAnimationGroupFactory>().ToSingleton();

         injectionBinder.Bind<CompositeEventAction>().To<CompositeEventAction>();

         injectionBinder.Bind<LoopableAttackAnimation>().To<LoopableAttackAnimation>();

         // Controllers
         injectionBinder.Bind<FloatingTextController>().To<FloatingTextController>();
         injectionBinder.Bind<PhaseIndicatorController>().To<PhaseIndicatorController>();
         injectionBinder.Bind<AnimationEventCommandContainer>().To<AnimationEventCommandContainer>();
         injectionBinder.Bind<BuffAnimationController>().To<BuffAnimationController>();

         // AI configuration and scoring values are single instances, bound to the asset-backed
         // implementations.
         injectionBinder.Bind<AiConfigurationFactory>().To<AiConfigurationFactoryFromAsset>().ToSingleton();
         injectionBinder.Bind<RngProvider>().To<NonAdvancingSeedProvider>();
         injectionBinder.Bind<AiGameStateScoringValues>().To<AiGameStateScoringValuesFromAsset>().ToSingleton();
         injectionBinder.Bind<PlayCache>().ToSingleton();

         // Mediators
         injectionBinder.Bind<LaneViewController>().To<LaneViewMediator>();
         injectionBinder.Bind<LaneCombatOverlayController>().To<LaneCombatOverlayController>();
         injectionBinder.Bind<LaneAsTargetInteractionController>().To<LaneAsTargetInteractionController>();
         injectionBinder.Bind<OccupiedLaneInteractionController>().To<OccupiedLaneInteractionController>();
         injectionBinder.Bind<VacantLaneInteractionController>().To<VacantLaneInteractionController>();
         injectionBinder.Bind<GameInputStateHolder>().ToSingleton();

         // EndTurnButtonStateMachine
         injectionBinder.Bind<PlayerBehaviorRunner>().To<UnityThreadedAiPlayerBehaviorRunner>().ToSingleton();
         injectionBinder.Bind<AiActionExecutionMethodDecider>().ToSingleton();
         injectionBinder.Bind<EndTurnButtonMachineBuilder>().To<EndTurnButtonMachineBuilder>().ToSingleton();

         injectionBinder.Bind<ValidTargetSignalDispatcher>().ToSingleton();
         injectionBinder.Bind<ValidLocationSignalDispatcher>().ToSingleton();
         injectionBinder.Bind<GameDebugEntrySetBuilder>().ToSingleton();
         injectionBinder.Bind<EntityGestureDataFactory>().ToSingleton();

         injectionBinder.Bind<IntroDecider>().To<HeroIntroDecider>().ToSingleton();
         injectionBinder.Bind<MakeIntros>().To<HeroIntroMaker>();

         injectionBinder.Bind<CombatAnimationSequenceFactory>().ToSingleton();
         injectionBinder.Bind<CombatAnimationFactory>().ToSingleton();

         injectionBinder.Bind<VisualTurnPhaseModel>().ToSingleton();
         injectionBinder.Bind<CardPlayabilitySetter>().ToSingleton();
         // Plain To binding, so every class that injects a Stopwatch gets its own instance.
         injectionBinder.Bind<Stopwatch>().To<Stopwatch>();

         injectionBinder.Bind<MulliganTextDecider>().ToSingleton();

         injectionBinder.Bind<HoveredOverItemTracker>().ToSingleton();
         injectionBinder.Bind<PlayerSelectionSoundEffectSender>().ToSingleton();
         injectionBinder.Bind<AudioUtils>().ToSingleton();

         injectionBinder.Bind<LoadCardsTask>().To<LoadCardsTask>();
         injectionBinder.Bind<LoadCardsTaskFactory>().ToSingleton();

         injectionBinder.Bind<SuggestedActionListener>().To<SuggestedActionListener>();
         injectionBinder.Bind<SuggestedActionListenerContainer>().ToSingleton();

         injectionBinder.Bind<ShowAiProgressIndicatorSignal>().ToSingleton();

         injectionBinder.Bind<CardTooltipTextFactory>().ToSingleton();
         injectionBinder.Bind<BravoNor.Core.CreationSourceFinder>().ToSingleton();
         injectionBinder.Bind<InGameCardTooltipManager>().ToSingleton();
         injectionBinder.Bind<CardViewIconUtils>().ToSingleton();

         // Progression
         injectionBinder.Bind<PveWinLossUpdater>().ToSingleton();
         injectionBinder.Bind<PvpWinLossUpdater>().ToSingleton();
         injectionBinder.Bind<ConsecutiveWinLossUpdaterFactory>().ToSingleton();
         injectionBinder.Bind<GameErrorNotifier>().ToSingleton();
         // Two MatchResultExecutable bindings share the type and differ only by name. A consumer
         // must ask for PVE_ELO_KEY or PVP_ELO_KEY to get the PvE or PvP updater.
         injectionBinder.Bind<MatchResultExecutable>().To<UpdatePvEEloExecutable>().ToName("PVE_ELO_KEY");
         injectionBinder.Bind<EloCalculator>().To<DefaultEloCalculator>().ToSingleton();
         injectionBinder.Bind<MatchResultExecutable>().To<UpdatePvPDataExecutable>().ToName("PVP_ELO_KEY");
         injectionBinder.Bind<PvpResultUpdaterDecider>().ToSingleton();
         injectionBinder.Bind<RankedLossPvpDataUpdater>().ToSingleton();
         injectionBinder.Bind<RankedWinPvpDataUpdater>().ToSingleton();
         injectionBinder.Bind<UnrankedWinPvpDataUpdater>().ToSingleton();
         injectionBinder.Bind<GamesPlayedWithoutEloMultiplierUpdater>().ToSingleton();
         injectionBinder.Bind<GravestoneViewStateUtility>().ToSingleton();
         injectionBinder.Bind<CardViewStateFactory>().ToSingleton();

         injectionBinder.Bind<SetAllyHeroLevelSignal>().ToSingleton();
         injectionBinder.Bind<SetOpponentHeroLevelSignal>().ToSingleton();
         injectionBinder.Bind<EloCommandDecider>().To<EloCommandDecider>();

         // The PvP state machine and its change handler are singletons, so every command that
         // injects them works on the same state.
         injectionBinder.Bind<PvpStateMachine>().ToSingleton();
         injectionBinder.Bind<PvpStateChangeHandler>().ToSingleton();
         injectionBinder.Bind<OpponentDisconnectTimerRunner>().ToSingleton();
         injectionBinder.Bind<OpponentDisconnectedSignal>().ToSingleton();
         injectionBinder.Bind<OpponentDisconnectTimerStartSignal>().ToSingleton();
         injectionBinder.Bind<HidePvpDialogsSignal>().ToSingleton();

         injectionBinder.Bind<WaitingOnMulligansViewController>().ToSingleton();

         injectionBinder.Bind<GameFailedSignal>().ToSingleton();
         injectionBinder.Bind<FailReasonModel>().ToSingleton();
         injectionBinder.Bind<FTUEMessageTracker>().ToSingleton();
         injectionBinder.Bind<LocalHandleInteractableChangedSignal>().ToSingleton();

         // The same define check in MapCommandBindings gates the WritePerfLogsSignal binding, so
         // log writing is bound only when the real tracker is.
         var define = DefineReader.GetInstance();

         // When tracking is off, NullPerfTracker fills the PerfTracker binding so that injections
         // still resolve.
         if (define.IsPerfTrackingEnabled()) {
            injectionBinder.Bind<PerfTracker>().To<HeroesPerfTracker>().ToSingleton();
         } else {
            injectionBinder.Bind<PerfTracker>().To<NullPerfTracker>().ToSingleton();
         }

         // The logger is bound whether or not tracking is enabled.
         injectionBinder.Bind<HeroesPerfLogger>().ToSingleton();

         injectionBinder.Bind<GameSetupCompleteSignal>().ToSingleton();
         injectionBinder.Bind<GameObjectInstantiator>().To<UnityGameObjectInstantiator>().ToSingleton();
         injectionBinder.Bind<ResourceInstantiator>().To<UnityResourceInstantiator>().ToSingleton();
         injectionBinder.Bind<CardAssetsTask>().To<CardAssetsTask>();
         injectionBinder.Bind<GameFacadeDecider>().To<UnityGameFacadeDecider>().ToSingleton();
         injectionBinder.Bind<GameFacade>().ToSingleton();
      }

      /// <summary>
      /// Derived classes should bind any services needed by commands within BindServices().
      /// </summary>
      protected abstract void BindServices(IInjectionBinder injectionBinder);

      private ExternalBindings BuildExternalDependencies() {
         // Resolves both from the context's injector, so CardDataProvider and CardDatabase must
         // already be bound there. This runs inside MapInjectionBindings, before GameBinder
         // receives them.
         var dataProvider = Context.injectionBinder.GetInstance<CardDataProvider>();
         var cardDatabase = Context.injectionBinder.GetInstance<CardDatabase>();

         return new ExternalBindings {
            CardDataProvider = dataProvider,
            CardDatabase = cardDatabase,
         };
      }

      /// <summary>
      /// Derived classes should apply any start game command bindings within the BindStartGameCommands() method.
      /// </summary>
      protected virtual void BindStartGameCommands(IBinding binding) {
         // The binding arrives already sequenced after the timing-step and error-check commands,
         // so these commands run one after another following those two. An override replaces this
         // whole tail of the start-game chain.
         binding
            .To<ReadGamePaceConfigCommand>()
            .To<CreateViewsForExistingCardsCommand>()
            .To<CreateBoardAbilitiesViewCommand>()
            .To<RecordDecksForMetricsCommand>()
            .To<RecordDeckRecipeForMetricsCommand>()
            .To<ClearNewCardMarkersOnPlayCommand>()
            .To<LogPertinentGameDataCommand>()
            .To<StartGameCommand>()
            .To<StartGameAudioParametersCommand>()
            .To<StartGameTimeTrackingForMetricsCommand>()
            .To<RecordBatteryLevelAtStartForMetricsCommand>()
            .To<SetDailyBattleRetryTimerCommand>()
            .To<SetHeroLevelsCommand>();
      }

      protected virtual void MapCommandBindings(ICommandBinder commandBinder) {
         // A won game and an opponent's concession get the same end-of-game chain through
         // BindGameWonCommands.
         BindGameWonCommands<GameWonSignal>(commandBinder);
         BindGameWonCommands<OpponentConcededSignal>(commandBinder);

         // The loss chain runs in sequence, each command waiting for the previous one to finish.
         // It runs the Draper records, the Elo update, the loss and completion records, quest
         // progress and the end-of-game state. It then runs the shared game-ended handling, sets
         // the daily battle retry timer and finally starts the lost flow.
         commandBinder
            .Bind<GameLostSignal>()
            .To<RecordLossForDraperCommand>()
            .To<RecordLastPvpDateForDraperCommand>()
            .To<RecordTotalHeroUsagesForDraperCommand>()
            .To<UpdateEloCommand>()
            .To<RecordGameLostCommand>()
            .To<RecordGameCompletedCommand>()
            .To<ProgressFeatureUnlockQuestsCommand>()
            .To<SnapshotFinalQuestProgressCommand>()
            .To<RecordLifetimePvpGamesCommand>()
            .To<RecordGameLostEndOfGameStateCommand>()
            .To<HandleGameEndedCommand>()
            .To<SetDailyBattleRetryTimerCommand>()
            .To<StartGameOverLostFlowCommand>()
            .InSequence();

         // Identical to the loss chain except for the conceded end-of-game state record and the
         // conceded game-over flow at the end.
         commandBinder
            .Bind<PlayerConceededSignal>()
            .To<RecordLossForDraperCommand>()
            .To<RecordLastPvpDateForDraperCommand>()
            .To<RecordTotalHeroUsagesForDraperCommand>()
            .To<UpdateEloCommand>()
            .To<RecordGameLostCommand>()
            .To<RecordGameCompletedCommand>()
            .To<ProgressFeatureUnlockQuestsCommand>()
            .To<SnapshotFinalQuestProgressCommand>()
            .To<RecordLifetimePvpGamesCommand>()
            .To<RecordPlayerConcededEndOfGameStateCommand>()
            .To<HandleGameEndedCommand>()
            .To<SetDailyBattleRetryTimerCommand>()
            .To<StartGameOverConceededFlowCommand>()
            .InSequence();

         // No InSequence here, so the commands fire in bound order and a retained command does not
         // hold back the next one.
         commandBinder
            .Bind<GameStateUpdatedSignal>()
            .To<CachePlaysCommand>()
            .To<ProcessHistoryCommand>()
            .To<SchedulePlayerBehaviorUpdateCommand>();

         // Game-ended work is mostly metrics and telemetry recording and also runs without
         // sequencing.
         commandBinder.Bind<GameEndedSignal>()
            .To<GameEndTimingStepCommand>()
            .To<NimbleTelemetryLevelEndCommand>()
            .To<RecordEndOfGameGemsForMetricsCommand>()
            .To<RecordEndOfGameNetworkStatusForMetricsCommand>()
            .To<StopGameTimeTrackingForMetricsCommand>()
            .To<RecordLifetimePvpGamesForMetricsCommand>()
            .To<RecordBatteryLevelAtEndForMetricsCommand>()
            .To<RecordDailyChallengeAttemptForDraperCommand>();

         commandBinder
            .Bind<UpdatePlayerBehaviorSignal>()
            .To<UpdatePlayerBehaviorCommand>();

         // Kept in a variable so that BindStartGameCommands can append the rest of the start chain
         // to this sequenced binding.
         var binding = commandBinder
            .Bind<StartGameSignal>()
            .To<GameStartTimingStepCommand>()
            .To<CheckForGameErrorCommand>()
            .InSequence();

         BindStartGameCommands(binding);

         commandBinder.Bind<RequestDebugEntriesSignal>()
            .To<AddGameDebugScopeCommand>();

         commandBinder.Bind<CardInHandPressedSignal>().To<StartCardDragCommand>();
         // Each drag update first moves the card, then notifies the entities the card overlaps.
         commandBinder.Bind<CardDraggedSignal>()
            .To<UpdateCardDragPositionCommand>()
            .To<NotifyOverlappingEntitiesCommand>();
         commandBinder.Bind<CardInHandReleasedSignal>().To<StopCardDragCommand>();

         // On each input-state change, existing highlights are cleared before target selection is
         // updated and new highlights are applied.
         commandBinder.Bind<GameInputStateChangedSignal>()
            .To<DeactivateHighlightsCommand>()
            .To<UpdateTargetSelectionModelCommand>()
            .To<HighlightTriggeredEffectTargetsCommand>()
            .To<HighlightPlayableCardsCommand>()
            .To<HighlightPlayableLocationsOrTargetsForCardCommand>();

         // A selection change in the hand clears play-target highlights, then highlights locations
         // or targets for the newly selected card.
         commandBinder.Bind<CardInHandSelectionChangedSignal>()
            .To<DeactivatePlayTargetHighlightsCommand>()
            .To<HighlightPlayableLocationsOrTargetsForCardCommand>();

         commandBinder.Bind<LaneCombatStartSignal>().To<LaneCombatStartCommand>();
         commandBinder.Bind<LaneCombatEndSignal>().To<LaneCombatEndCommand>();
         commandBinder.Bind<HeroDamageSignal>().To<HeroDamageCommand>();
         commandBinder.Bind<ZombieSurprisePhaseStartSignal>().To<StartOrSkipZombieSurprisePhaseCommand>();
         commandBinder.Bind<EndTurnSignal>().To<EndTurnCommand>();
         commandBinder.Bind<MulliganCardSignal>().To<MulliganCardCommand>();
         commandBinder.Bind<EndMulliganSignal>().To<EndMulliganCommand>();
         commandBinder.Bind<PlaySuperblockCardSignal>().To<PlaySuperblockCardCommand>();
         commandBinder.Bind<KeepSuperblockCardSignal>().To<KeepSuperblockCardCommand>();
         commandBinder.Bind<BoardTappedSignal>().To<HandleBoardTappedCommand>();
         commandBinder.Bind<PlayCardErrorSoundSignal>().To<PlayCardErrorSoundCommand>();

         commandBinder.Bind<ConcedForPlayerSignal>().To<ConcedeForPlayerCommand>();
         commandBinder.Bind<ConcedeForOpponentSignal>().To<ConcedeForOpponentCommand>();
         commandBinder.Bind<ForceEndTurnSignal>().To<ForceEndTurnCommand>();

         commandBinder.Bind<WaitForDisconnectedOpponentSignal>().To<WaitForDisconnectedOpponentCommand>();

         commandBinder.Bind<EndGameDueToErrorSignal>().To<EndInactiveGameCommand>();

         commandBinder.Bind<GameFailedSignal>().To<RecordGameFailedEndOfGameStateCommand>();
         commandBinder.Bind<RecordCardPlayedForMetricsSignal>().To<RecordCardPlayedForMetricsCommand>();

         // When the game is removed, its assets are unloaded and the game is marked as no longer
         // in progress.
         commandBinder.Bind<GameRemovedSignal>()
            .To<UnloadAllGameAssetsCommand>()
            .To<SetGameToNotInProgressCommand>();

         var define = DefineReader.GetInstance();

         // Bound only when perf tracking is on, matching the HeroesPerfTracker choice in
         // MapInjectionBindings.
         if (define.IsPerfTrackingEnabled()) {
            commandBinder.Bind<WritePerfLogsSignal>().To<WritePerfLogsCommand>();
         }
      }

      /// <summary>
      /// Generic over the signal type so the same win chain can be bound to any signal. It differs
      /// from the loss chain by recording a win and updating wins since session start. It also
      /// clears the daily battle retry timer rather than setting it.
      /// </summary>
      private static void BindGameWonCommands<T>(ICommandBinder binder) {
         binder.Bind<T>()
            .To<RecordWinForDraperCommand>()
            .To<RecordLastPvpDateForDraperCommand>()
            .To<RecordTotalHeroUsagesForDraperCommand>()
            .To<UpdateEloCommand>()
            .To<RecordGameWonCommand>()
            .To<RecordGameWonEndOfGameStateCommand>()
            .To<RecordGameCompletedCommand>()
            .To<ProgressFeatureUnlockQuestsCommand>()
            .To<SnapshotFinalQuestProgressCommand>()
            .To<UpdateWinsSinceSessionStartDraperCommand>()
            .To<RecordLifetimePvpGamesCommand>()
            .To<ClearDailyBattleRetryTimerCommand>()
            .To<HandleGameEndedCommand>()
            .To<StartGameOverWonFlowCommand>()
            .InSequence();
      }

      private static void MapMediationBindings(IBinder mediationBinder) {
         // Read once and used for both platform branches below.
         var define = DefineReader.GetInstance();

         // // Mediation Bindings
         mediationBinder.Bind<GameLoadingView>().To<GameLoadingViewMediator>();
         mediationBinder.Bind<GameView>().To<GameViewMediator>();
         mediationBinder.Bind<FloatingTextViewComponent>().To<FloatingTextViewMediator>();
         mediationBinder.Bind<CardViewComponent>().To<CardViewMediator>();
         mediationBinder.Bind<HeroViewComponent>().To<HeroViewMediator>();
         mediationBinder.Bind<MulliganViewComponent>().To<MulliganViewMediator>();
         mediationBinder.Bind<OpponentHandViewComponent>().To<OpponentHandViewMediator>();

         // On Windows the PC mediators handle the local hand and superblock hand; other platforms
         // use the default mediators.
         if (define.IsWindows(true)) {
            mediationBinder.Bind<LocalHandViewComponent>().To<LocalHandViewMediator_PC>();
            mediationBinder.Bind<LocalSuperblockHandViewComponent>().To<LocalSuperblockHandViewMediator_PC>();
         } else {
            mediationBinder.Bind<LocalHandViewComponent>().To<LocalHandViewMediator>();
            mediationBinder.Bind<LocalSuperblockHandViewComponent>().To<LocalSuperblockHandViewMediator>();            
         }

         mediationBinder.Bind<OpponentSuperblockHandViewComponent>().To<OpponentSuperblockHandViewMediator>();
         mediationBinder.Bind<SunCountViewComponent>().To<SunCountViewMediator>();
         mediationBinder.Bind<TargetToolTipHintViewComponent>().To<TargetToolTipHintViewMediator>();
         mediationBinder.Bind<EndTurnButtonView>().To<EndTurnButtonViewMediator>();
         mediationBinder.Bind<DoneButtonTextHintView>().To<DoneButtonTextHintViewMediator>();
         mediationBinder.Bind<PhaseIndicatorViewComponent>().To<PhaseIndicatorMediator>();
         // Same platform split, here for the board mediator.
         if (define.IsWindows(true)) {
            mediationBinder.Bind<BoardViewComponent>().To<BoardViewMediator_PC>();
         } else {
            mediationBinder.Bind<BoardViewComponent>().To<BoardViewMediator>();            
         }
         mediationBinder.Bind<NarrativeDismisserView>().To<NarrativeDismisserMediator>();
         mediationBinder.Bind<NarrativeForceHideView>().To<NarrativeForceHideViewMediator>();
         mediationBinder.Bind<HideWithHeroView>().To<HideWithHeroViewMediator>();
         mediationBinder.Bind<LifeViewComponent>().To<LifeViewMediator>();
         mediationBinder.Bind<AiProgressIndicatorView>().To<AiProgressIndicatorViewMediator>();
         mediationBinder.Bind<FinalBlowExplosionView>().To<FinalBlowExplosionViewMediator>();
         mediationBinder.Bind<PvpDialogsView>().To<PvpDialogsViewMediator>();
         mediationBinder.Bind<FTUEMessageViewComponent>().To<FTUEMessageViewComponentMediator>();
         mediationBinder.Bind<EffectTagVisuals>().To<EffectTagVisualsMediator>();
         mediationBinder.Bind<PvpNameView>().To<PvpNameViewMediator>();
         mediationBinder.Bind<TurboButtonView>().To<TurboButtonViewMediator>();
         mediationBinder.Bind<HeroLevelView>().To<HeroLevelViewMediator>();
      }

      /// <summary>
      /// Builds the one-shot initialization chain for a normal match. It sets up the view, loads
      /// the board, applies match-type configuration and marks the game in progress. It then sets
      /// up gameplay tracking, completes setup and takes the quest and scheduled-event snapshots.
      /// </summary>
      public void MapRegularGameInitializationBindings() {
         var commandBinding = CreateGameInitializationBinding();

         commandBinding
            .To<InitializeGameViewCommand>();

         BindLoadBoardCommands(commandBinding);
         BindConfigurationCommands(commandBinding);

         commandBinding.To<SetGameToInProgressCommand>();
         BindInitializationCommands(commandBinding);

         commandBinding
            .To<HandleGameSetupCompleteCommand>()
            .To<SnapshotScheduledEventIdForThisGameCommand>()
            .To<SnapshotInitialQuestProgressCommand>()
            .To<ClearQuestRecordHistoryCommand>();
      }

      /// <summary>
      /// Test variant of the initialization chain. It starts by loading sound banks instead of
      /// initializing the game view, and leaves out the in-progress step and the scheduled-event
      /// snapshot.
      /// </summary>
      public void MapTestGameInitializationBindings() {
         var commandBinding = CreateGameInitializationBinding();

         commandBinding
            .To<LoadInitialSoundBanksCommand>();

         BindLoadBoardCommands(commandBinding);
         BindConfigurationCommands(commandBinding);
         BindInitializationCommands(commandBinding);

         commandBinding
            .To<HandleGameSetupCompleteCommand>()
            .To<SnapshotInitialQuestProgressCommand>()
            .To<ClearQuestRecordHistoryCommand>();
      }

      private ICommandBinding CreateGameInitializationBinding() {
         // Sequenced and Once, so the chain runs in order on the first GameContextStartedSignal
         // dispatch and is then unbound.
         return Context.commandBinder.Bind<GameContextStartedSignal>()
            .InSequence()
            .Once();
      }

      private void BindConfigurationCommands(ICommandBinding binding) {
         // The decider picks a configuration from the MatchType bound in the context. Any commands
         // it appends land between board loading and the steps that follow.
         var decider = new BindConfigurationDecider();
         var configuration = decider.Decide(binding, Context.injectionBinder.GetInstance<MatchType>());
         configuration.Execute();
      }

      private void BindLoadBoardCommands(ICommandBinding binding) {
         // Board assets, shell and faction shell are loaded before the gameplay sound bank and the
         // board scene, and excluded objects are removed last.
         binding.To<LoadBoardAssetsCommand>()
            .To<LoadBoardShellAssetsCommand>()
            .To<LoadBoardFactionShellAssetsCommand>()
            .To<LoadBoardShellCommand>()
            .To<LoadBoardFactionShellCommand>()
            .To<LoadGameplaySoundBankCommand>()
            .To<LoadBoardSceneCommand>()
            .To<RemoveExcludedObjectsCommand>()
            .InSequence();
      }

      private void BindInitializationCommands(ICommandBinding binding) {
         // Appends only the gameplay tracking initialization command, shared by the regular and
         // test chains.
         binding.To<InitializeCopernicusGameplayTrackingCommand>();
      }
   }
}
