/*
 * Registers the quest feature with the StrangeIoC context: injection bindings for quest data,
 * progress, popups and toasts, mediators for the quest views, and signal-to-command bindings. Most
 * injections are singletons marked CrossContext, so other contexts resolve the same instance;
 * bindings without ToSingleton give a fresh object per injection. Progress flows from
 * RecordQuestProgressSignal through RecordQuestProgressCommand into the singleton
 * QuestProgressRecorder, whose records land in the singleton QuestProgressRecordHistory that the
 * popup-queueing command later reads. Private helpers group the persistence, hero panel and
 * out-of-game bindings and are called from the public bind methods.
 */
using strange.extensions.injector.api;
using BravoNor.Application;
using BravoNor.CardInspection;
using BravoNor.Common;
using BravoNor.CopernicusEvents;
using BravoNor.Identity;
using BravoNor.Inventory;
using BravoNor.Progression;
using BravoNor.Purchasing;
using BravoNor.Quests.HeroQuest;
using BravoNor.Social;
using BravoNor.Utilities;
using BravoNor.Draper;
using strange.extensions.mediation.api;

namespace BravoNor.Quests
{
    using BravoNor.Game;

    public class QuestsBinder : MvcsContextBinder
    {
        /// <summary>
        /// Each call builds a new binder; nothing is cached.
        /// </summary>
        public static QuestsBinder GetInstance()
        {
            return new QuestsBinder();
        }

        public override void BindInjections(IInjectionBinder injectionBinder)
        {
            // Abstract service types are bound to a concrete implementation, so injecting
            // QuestDataService yields a JsonQuestDataService.
            injectionBinder.Bind<QuestDataService>().To<JsonQuestDataService>().ToSingleton().CrossContext();
            // A binding with no To maps the type to itself as a shared singleton.
            injectionBinder.Bind<QuestConfigDataService>().ToSingleton().CrossContext();
            injectionBinder.Bind<QuestDefinitionDataService>().ToSingleton().CrossContext();
            injectionBinder.Bind<QuestRefreshTimeKeeper>().ToSingleton().CrossContext();
            injectionBinder.Bind<QuestProvider>().To<QuestProviderImpl>().ToSingleton().CrossContext();
            injectionBinder.Bind<ClientQuestHolder>().ToSingleton().CrossContext();
            injectionBinder.Bind<IHeroQuestProgressService>().To<HeroQuestProgressService>().ToSingleton().CrossContext();
            // Without ToSingleton, each injection of the hero chain data service gets its own
            // instance.
            injectionBinder.Bind<IHeroQuestChainDataService>().To<HeroQuestChainDataService>().CrossContext();
            injectionBinder.Bind<HeroQuestProgressDraperAttributesProvider>().ToSingleton().CrossContext();
            injectionBinder.Bind<QuestWebRedeemer>().ToSingleton().CrossContext();
            injectionBinder.Bind<NewQuestAvailableSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<TurnInPendingQuestsSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<QuestRedemptionCompletedSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<GetActiveQuestsCompletedSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<QuestAvailabilityUpdatedSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<ShowQuestRewardsSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<DoGameOverQuestRollupFlowSignal>().ToSingleton().CrossContext();
            // This signal lacks CrossContext, so only this context can inject it.
            injectionBinder.Bind<QuestScreenIsVisibleSignal>().ToSingleton();
            injectionBinder.Bind<CheckQuestCompletionSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<JsonFeatureUnlockQuestDataService>().ToSingleton().CrossContext();
            injectionBinder.Bind<QuestDefinitionUtils>().ToSingleton().CrossContext();
            injectionBinder.Bind<QuestProgressUtils>().ToSingleton().CrossContext();
            injectionBinder.Bind<FeatureUnlockUtils>().To<UserBasedFeatureUnlockUtils>().ToSingleton().CrossContext();
            injectionBinder.Bind<ToastMessageAndImageNameDecider>().ToSingleton().CrossContext();
            // The toast setter is a singleton visible only in this context, and is what
            // ToastMessageAndImageNameDecider returns.
            injectionBinder.Bind<FeatureUnlockToastArgumentSetter>().ToSingleton();
            injectionBinder.Bind<SyncQuestsSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<SyncQuestProgressSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<QuestAchievementMonitor>().ToSingleton().CrossContext();
            injectionBinder.Bind<FeatureUnlockToastScreenDismissedSignal>().ToSingleton().CrossContext();
            // Progress migration resolves to the soft-launch migrator implementation.
            injectionBinder.Bind<QuestProgressMigrator>().To<SoftLaunchQuestProgressMigrator>().ToSingleton().CrossContext();
            injectionBinder.Bind<CopernicusQuestMetricsSender>().ToSingleton().CrossContext();
            injectionBinder.Bind<QuestAutoCompleter>().ToSingleton().CrossContext();
            injectionBinder.Bind<QuestAchievementUnlockChecker>().ToSingleton().CrossContext();
            injectionBinder.Bind<GameOverQuestProgressModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<GameOverQuestRollupPresentationGenerator>().ToSingleton().CrossContext();
            // Not a singleton: each toast command gets its own screen object, so the PrefabPaths
            // added for one toast stay with that toast's screen.
            injectionBinder.Bind<FeatureUnlockToastLoadableScreen>().To<FeatureUnlockToastLoadableScreen>();
            injectionBinder.Bind<QuestPanelFactory>().To<QuestPanelFactory>().CrossContext();
            // These helper calls register the hero panel, persistence and out-of-game bindings as
            // part of the same injection pass.
            BindHeroQuestPanelCreator(injectionBinder);
            BindQuestPersistenceBindings(injectionBinder);
            BindOutOfGameQuestBindings(injectionBinder);
            injectionBinder.Bind<HeroQuest.QuestPanelViewArgFactory>().To<HeroQuest.NormalQuestPanelViewArgFactory>().ToSingleton().CrossContext();
            injectionBinder.Bind<IQuestRewardTweenUtil>().To<QuestRewardTweenTweenUtil>().ToSingleton().CrossContext();
            injectionBinder.Bind<QuestPopupQueue>().To<HeroesQuestPopupQueue>().ToSingleton().CrossContext();
            injectionBinder.Bind<QuestPopupDisplayer>().To<HeroesQuestPopupDisplayer>().ToSingleton().CrossContext();
            injectionBinder.Bind<QuestPopupFactory>().To<HeroesQuestPopupFactory>().ToSingleton().CrossContext();
            injectionBinder.Bind<ShowQuestPopupsFromQueueSignal>().ToSingleton().CrossContext();
            // One history instance is shared: QuestProgressRecorder adds records to it and
            // QueueQuestPopupsFromCondensedQuestRecordHistoryCommand reads them back.
            injectionBinder.Bind<QuestProgressRecordHistory>().To<HeroesQuestProgressRecordHistory>().ToSingleton().CrossContext();
            injectionBinder.Bind<QuestProgressRecordHistoryProcessor>().To<QuestProgressRecordHistoryProcessor>().ToSingleton().CrossContext();
        }

        /// <summary>
        /// Persistence bindings: the record signal, the recorder it drives, the provider, the local
        /// persisters, the holders and the DTO translator, all cross-context singletons.
        /// </summary>
        private static void BindQuestPersistenceBindings(IInjectionBinder injectionBinder)
        {
            // RecordQuestProgressSignal is injected here and bound to RecordQuestProgressCommand
            // in BindCommands; dispatching it runs that command, which forwards to the
            // QuestProgressRecorder below.
            injectionBinder.Bind<RecordQuestProgressSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<QuestProgressRecorder>().ToSingleton().CrossContext();
            injectionBinder.Bind<QuestProgressProvider>().To<QuestProgressProviderImpl>().ToSingleton().CrossContext();
            injectionBinder.Bind<LocalQuestProgressPersister>().ToSingleton().CrossContext();
            injectionBinder.Bind<LocalQuestProgressDeltaPersister>().ToSingleton().CrossContext();
            injectionBinder.Bind<LocalQuestProgressSyncPersister>().ToSingleton().CrossContext();
            injectionBinder.Bind<QuestProgressHolder>().To<QuestProgressHolderImpl>().ToSingleton().CrossContext();
            injectionBinder.Bind<QuestProgressDeltaHolder>().To<QuestProgressDeltaHolderImpl>().ToSingleton().CrossContext();
            injectionBinder.Bind<QuestProgressDtoTranslator>().ToSingleton().CrossContext();
        }

        /// <summary>
        /// Each view type is paired with its mediator, which StrangeIoC creates when an instance of
        /// that view registers with the context.
        /// </summary>
        public override void BindMediators(IMediationBinder mediationBinder)
        {
            mediationBinder.Bind<QuestScreenView>().To<QuestScreenViewMediator>();
            mediationBinder.Bind<QuestPopupView>().To<QuestPopupViewMediator>();
            mediationBinder.Bind<QuestFeaturedSkuScreenView>().To<QuestFeaturedSkuScreenViewMediator>();
            mediationBinder.Bind<FeatureUnlockToastScreenView>().To<FeatureUnlockToastScreenMediator>();
            mediationBinder.Bind<QuestRollupScreenStrangeView>().To<QuestRollupScreenStrangeMediator>();
            mediationBinder.Bind<HeroQuest.HeroQuestPanelController>().To<HeroQuest.HeroQuestPanelControllerMediator>();
        }

        /// <summary>
        /// Each signal binding makes a dispatch of that signal create and run the paired command,
        /// with the dispatched values injected into the command by type.
        /// </summary>
        public override void BindCommands(strange.extensions.command.api.ICommandBinder commandBinder)
        {
            commandBinder.Bind<CheckQuestCompletionSignal>().To<CheckQuestCompletionCommand>();
            commandBinder.Bind<TurnInPendingQuestsSignal>().To<TurnInPendingQuestsCommand>();
            commandBinder.Bind<RecordQuestProgressSignal>().To<RecordQuestProgressCommand>();
            commandBinder.Bind<NewQuestAvailableSignal>().To<AddNewQuestToQuestProgressRecordHistoryCommand>();
            commandBinder.Bind<CheatCompleteQuestSignal>().To<CheatCompleteQuestCommand>();
            commandBinder.Bind<ShowQuestScreenSignal>().To<ShowQuestScreenCommand>();
            commandBinder.Bind<SyncQuestsSignal>().To<SyncAvailableQuestsCommand>();
            commandBinder.Bind<SyncQuestProgressSignal>().To<SyncQuestProgressCommand>();
            commandBinder.Bind<DebugResetQuestsSignal>().To<DebugResetQuestsCommand>();
            commandBinder.Bind<DebugResetHeroQuestsSignal>().To<DebugResetHeroQuestsCommand>();
            commandBinder.Bind<DebugGrantHeroQuestSignal>().To<DebugGrantHeroQuestCommand>();
            commandBinder.Bind<DebugSetQuestLinearProgressionSignal>().To<DebugSetQuestLinearProgressionCommand>();
            // The game-over rollup signal opens the quest rollup screen through
            // ShowQuestRollupScreenCommand.
            commandBinder.Bind<DoGameOverQuestRollupFlowSignal>().To<ShowQuestRollupScreenCommand>();
            commandBinder.Bind<ShowQuestRewardsSignal>().To<ShowQuestRewardsCommand>();
            // ShowQuestPopupsFromQueueSignal carries the completion callback that
            // ShowQuestPopupsFromQueueCommand calls after all popups are shown.
            commandBinder.Bind<ShowQuestPopupsFromQueueSignal>().To<ShowQuestPopupsFromQueueCommand>();
            // The queueing signal carries QueuePopupsFromRecordHistoryParams, which choose whether
            // hero and non-hero records are queued.
            commandBinder.Bind<QueueQuestPopupsFromCondensedQuestRecordHistorySignal>().To<QueueQuestPopupsFromCondensedQuestRecordHistoryCommand>();
            commandBinder.Bind<ClearQuestRecordHistorySignal>().To<ClearQuestRecordHistoryCommand>();
            BindOutOfGameQuestCommands(commandBinder);
        }
        
        /// <summary>
        /// Registers the hero quest panel creator as a cross-context singleton bound to itself.
        /// </summary>
        private static void BindHeroQuestPanelCreator(IInjectionBinder injectionBinder)
        {
            injectionBinder.Bind<HeroQuestPanelCreator>().To<HeroQuestPanelCreator>().ToSingleton().CrossContext();
        }

        /// <summary>
        /// Binds the crafting and PvP rank signals to their commands; ProgressPvpRankQuestsSignal
        /// itself is injected as a singleton in BindOutOfGameQuestBindings.
        /// </summary>
        private static void BindOutOfGameQuestCommands(strange.extensions.command.api.ICommandBinder commandBinder)
        {
            commandBinder.Bind<ProgressCraftingQuestSignal>().To<CheckCraftSpecificCardQuestsCommand>();
            commandBinder.Bind<ProgressPvpRankQuestsSignal>().To<ProgressPvpRankQuestsCommand>();
        }

        /// <summary>
        /// UpdatePvpRankQuestCommand is bound for injection without ToSingleton, so each injection
        /// builds a new command object.
        /// </summary>
        private static void BindOutOfGameQuestBindings(IInjectionBinder injectionBinder)
        {
            injectionBinder.Bind<ProgressPvpRankQuestsSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<UpdatePvpRankQuestCommand>().CrossContext();
        }
    }
}
