/*
 * Assembles the application's root Strange IoC context. mapBindings first registers
 * application-wide injections and then has every feature binder from GetSubBinders add its
 * injections. Only after all of those does it let each binder add its mediators and commands.
 * Application commands, components found on the context view, the start sequence and finally the
 * OnMapBindings hook follow, in that order. DefineReader's Windows check chooses between the PC
 * and the other implementations for resolution, achievements and the back button mediator.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using strange.extensions.command.api;
using strange.extensions.command.impl;
using strange.extensions.context.impl;
using strange.extensions.injector.api;
using strange.extensions.mediation.api;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace BravoNor.Application
{
    public class AppContext : BaseContext
    {
        /// <summary>
        /// This hook runs as the last step of mapBindings, so an owner can add or override bindings
        /// after everything else. It starts as an empty delegate, so the call needs no null check.
        /// Setting it to null would make mapBindings throw.
        /// </summary>
        public Action<AppContext> OnMapBindings = delegate(AppContext context)
        {
        };

        public AppContext(MonoBehaviour view, bool autoStartup) : base(view, autoStartup)
        {
        }

        protected override void mapBindings()
        {
            // Base bindings go first, so the application bindings below are layered on top of
            // them.
            base.mapBindings();
            AppContext.BindApplicationInjectionBindings(this.injectionBinder);
            CommonContextViewInjectableBindings.AddBindings(this.injectionBinder);
            AppContext.BindApplicationMediationBindings(this.mediationBinder);
            // This is a fresh list on each call, and its order sets the order in which the binders
            // register.
            List<MvcsContextBinder> subBinders = AppContext.GetSubBinders();
            // First pass: every binder binds its injections before any binder binds mediators or
            // commands. As a result, all injection bindings from the whole list exist by the time
            // the second pass begins.
            for (int i = 0; i < subBinders.Count; i++)
            {
                subBinders[i].BindInjections(this.injectionBinder);
            }
            // Second pass: for each binder, mediators are bound and then commands.
            for (int j = 0; j < subBinders.Count; j++)
            {
                subBinders[j].BindMediators(this.mediationBinder);
                subBinders[j].BindCommands(this.commandBinder);
            }
            // Application-level command bindings are added after every binder's commands.
            AppContext.BindApplicationCommandBindings(this.commandBinder);
            // contextView is held as an object, so it is cast to GameObject to search its
            // components. The cast throws if the context view is anything else.
            this.BindComponents((GameObject)this.contextView);
            // The start sequence is bound after all other command bindings and the component
            // bindings.
            AppStartBinder.BindStartSequence(this.commandBinder);
            this.OnMapBindings(this);
        }

        /// <summary>
        /// Returns the single shared binder of each feature area. TextFileLoaderBinder and
        /// DebugBinder also receive the DefineReader instance.
        /// </summary>
        private static List<MvcsContextBinder> GetSubBinders()
        {
            DefineReader instance = DefineReader.GetInstance();
            return new List<MvcsContextBinder>
            {
                BravoNor.AutomationServer.AutomationBinder.GetInstance(),
                BravoNor.AgeGate.AgeGateBinder.GetInstance(),
                LogBinder.GetInstance(),
                ApplicationBinder.GetInstance(),
                BravoNor.Audio.AudioBinder.GetInstance(),
                BravoNor.Catalog.CatalogBinder.GetInstance(),
                BravoNor.ContentDelivery.ContentDeliveryBinder.GetInstance(),
                BravoNor.CopernicusEvents.CopernicusBinder.GetInstance(),
                BravoNor.Crafting.CraftingBinder.GetInstance(),
                BravoNor.Common.CrazyDaveBinder.GetInstance(),
                BravoNor.DailyBattle.DailyBattleBinder.GetInstance(),
                BravoNor.Decks.DecksBinder.GetInstance(),
                BravoNor.Draper.DraperBinder.GetInstance(),
                BravoNor.Common.GenericErrorBinder.GetInstance(),
                BravoNor.Common.HeroBinder.GetInstance(),
                BravoNor.Common.HeroRewardBinder.GetInstance(),
                BravoNor.Identity.IdentityBinder.GetInstance(),
                BravoNor.Inventory.InventoryBinder.GetInstance(),
                BravoNor.LandingScreen.LandingScreenBinder.GetInstance(),
                BravoNor.LocalDataStore.LocalDataBinder.GetInstance(),
                BravoNor.LocalNotifications.LocalNotificationsBinder.GetInstance(),
                BravoNor.NetworkRequest.NetworkBinder.GetInstance(),
                BravoNor.PushNotifications.NotificationsBinder.GetInstance(),
                BravoNor.Progression.ProgressionBinder.GetInstance(),
                PvpBinder.GetInstance(),
                BravoNor.Quests.QuestsBinder.GetInstance(),
                BravoNor.ScheduledEvents.ScheduledEventsBinder.GetInstance(),
                BravoNor.Common.ScreenLoaderBinder.GetInstance(),
                BravoNor.Common.SettingsScreenBinder.GetInstance(),
                BravoNor.Social.SocialBinder.GetInstance(),
                BravoNor.Store.StoreBinder.GetInstance(),
                BravoNor.Swrve.SwrveBinder.GetInstance(),
                BravoNor.Common.TeamBuilderBinder.GetInstance(),
                TextFileLoaderBinder.GetInstance(instance),
                BravoNor.Tutorial.TutorialBinder.GetInstance(),
                BravoNor.Tutorial.CardInfoBinder.GetInstance(),
                BravoNor.GameOver.GameOverFlowBinder.GetInstance(),
                BravoNor.Cheats.DebugBinder.GetInstance(instance),
                BravoNor.Supersonic.SupersonicBinder.GetInstance(),
                BravoNor.StingerEvent.StringerEventBinder.GetInstance(),
                BravoNor.PC.PCBinder.GetInstance(),
                BravoNor.Origin.OriginBinder.GetInstance(),
                BravoNor.Cheats.MemoryMonitorBinder.GetInstance(),
                BravoNor.Inbox.InboxBinder.GetInstance(),
                BravoNor.HeroLevel.HeroLevelBinder.GetInstance(),
                BravoNor.Game.GameEntryFlowBinder.GetInstance()
            };
        }

        /// <summary>
        /// Registers application-wide types. Bindings ending in CrossContext go into the
        /// cross-context injector, so child contexts resolve the same instances. ToSingleton
        /// bindings create one instance on first request and reuse it.
        /// </summary>
        private static void BindApplicationInjectionBindings(ICrossContextInjectionBinder injectionBinder)
        {
            DefineReader instance = DefineReader.GetInstance();
            injectionBinder.Bind<BravoNor.Social.DisableChatIconSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<BravoNor.Common.BackButtonSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<PackDataModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<ValidationAndParsing.IPackFactory>().To<ValidationAndParsing.PackFactory>().ToSingleton().CrossContext();
            injectionBinder.Bind<PackDataCollectionFactory>().To<PackCollectionFactoryImpl>().CrossContext();
            injectionBinder.Bind<BravoNor.Decks.RecentDeckHelper>().ToSingleton().CrossContext();
            injectionBinder.Bind<BravoNor.UI.ApplyTopHudConfigSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<BravoNor.UI.OverrideTopHudConfigSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<BravoNor.UI.RemoveOverrideTopHudConfigSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<BravoNor.UI.EnableBottomHudSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<BravoNor.SettingsScreen.ShowSettingsMenuSignal>().ToSingleton().CrossContext();
            // One CardDataMapper is bound as both CardDataProvider and CardDataSetter. Data
            // written through the setter is therefore read back through the provider from the same
            // object.
            BravoNor.Core.Utilities.CardDataMapper cardDataMapper = new BravoNor.Core.Utilities.CardDataMapper();
            injectionBinder.Bind<BravoNor.Core.Utilities.CardDataProvider>().ToValue(cardDataMapper).CrossContext();
            injectionBinder.Bind<ValidationAndParsing.ICardDataProvider>().To<HeroesEditorCardDataProvider>().ToSingleton().CrossContext();
            injectionBinder.Bind<BravoNor.Core.Utilities.CardDataSetter>().ToValue(cardDataMapper).CrossContext();
            // The database's existing singleton is bound as a value, so injected consumers and
            // callers of GetInstance share one object.
            injectionBinder.Bind<BravoNor.Core.Utilities.CardDatabase>().ToValue(BravoNor.Core.Utilities.CardDatabase.GetInstance()).CrossContext();
            injectionBinder.Bind<BravoNor.Core.Utilities.CardDataLoaderAndMapper>().ToSingleton().CrossContext();
            injectionBinder.Bind<BravoNor.Game.TargetIconViewFactory>().ToSingleton().CrossContext();
            injectionBinder.Bind<BravoNor.Common.FacebookInfoProvider>().To<BravoNor.Common.HardCodedFacebookInfoProvider>().ToSingleton().CrossContext();
            injectionBinder.Bind<BravoNor.Common.TrackingConstants>().To<BravoNor.Common.TrackingConstants>().ToSingleton().CrossContext();
            injectionBinder.Bind<BravoNor.CopernicusEvents.UIBehaviorProgressTracker>().ToSingleton().CrossContext();
            injectionBinder.Bind<BravoNor.CopernicusEvents.UIBehaviorProgressPersister>().ToSingleton().CrossContext();
            injectionBinder.Bind<BravoNor.CopernicusEvents.UIBehaviorTransitionTracker>().ToSingleton().CrossContext();
            injectionBinder.Bind<BravoNor.CopernicusEvents.CopernicusSocialUserTracker>().ToSingleton().CrossContext();
            injectionBinder.Bind<BravoNor.Game.TurnTimerConfigService>().ToSingleton().CrossContext();
            injectionBinder.Bind<BravoNor.Game.TimeSinceLastActionTrackerInterface>().To<BravoNor.Game.TimeSinceLastActionTracker>().ToSingleton().CrossContext();
            injectionBinder.Bind<BravoNor.Common.ShowPlantNarrativeMomentSignal>().ToSingleton().CrossContext();
            // HeadQuartersViewLoadedSignal, HideInitScreenSignal,
            // ShowWhateverIsAfterTheSplashScreenSignal and StarRewardsScreenVisible omit
            // CrossContext. They are singletons within this context only.
            injectionBinder.Bind<BravoNor.Common.HeadQuartersViewLoadedSignal>().ToSingleton();
            // The screen builders, screens and CardAssetsTask are bound with To but without
            // ToSingleton, so each injection receives a new instance.
            injectionBinder.Bind<BravoNor.Game.PVEGameLoadableScreenBuilder>().To<BravoNor.Game.PVEGameLoadableScreenBuilder>();
            injectionBinder.Bind<BravoNor.Game.PVEGameTestScreenBuilder>().To<BravoNor.Game.PVEGameTestScreenBuilder>();
            injectionBinder.Bind<BravoNor.Game.PVPScreenBuilder>().To<BravoNor.Game.PVPScreenBuilder>();
            injectionBinder.Bind<BravoNor.Game.GameScreen>().To<BravoNor.Game.GameScreen>();
            injectionBinder.Bind<BravoNor.GameOver.GameOverLoadableScreen>().To<BravoNor.GameOver.GameOverLoadableScreen>();
            injectionBinder.Bind<BravoNor.GameOver.CardRewardChoiceLoadableScreen>().To<BravoNor.GameOver.CardRewardChoiceLoadableScreen>();
            injectionBinder.Bind<BravoNor.GameOver.SingleCardRewardLoadableScreen>().To<BravoNor.GameOver.SingleCardRewardLoadableScreen>();
            injectionBinder.Bind<BravoNor.Game.HideInitScreenSignal>().ToSingleton();
            injectionBinder.Bind<BravoNor.Common.ShowWhateverIsAfterTheSplashScreenSignal>().ToSingleton();
            injectionBinder.Bind<BravoNor.Game.GameReadySignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<BravoNor.Common.SetupVersusScreenSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<BravoNor.CopernicusEvents.CopernicusGameplayEventDataHolder>().ToSingleton().CrossContext();
            injectionBinder.Bind<BravoNor.CopernicusEvents.CopernicusGameplayMatchmakingTracker>().ToSingleton().CrossContext();
            injectionBinder.Bind<BravoNor.Common.StarRewardsScreenVisible>().ToSingleton();
            // The serialization platform is constructed once around a new BitSmasher and bound as
            // a value, so every resolving context shares that one instance.
            BravoNor.Matchmaking.ModelSerializationPlatform modelSerializationPlatform = new BravoNor.Matchmaking.ModelSerializationPlatform(new global::BitSmasher());
            injectionBinder.Bind<BravoNor.Engine.Dtos.ISerializationPlatform>().ToValue(modelSerializationPlatform).ToSingleton().CrossContext();
            injectionBinder.Bind<GameObjectInstantiator>().To<UnityGameObjectInstantiator>().ToSingleton();
            injectionBinder.Bind<ResourceInstantiator>().To<UnityResourceInstantiator>().ToSingleton();
            injectionBinder.Bind<BravoNor.Game.CardAssetsTask>().To<BravoNor.Game.CardAssetsTask>();
            injectionBinder.Bind<ILastWwwRequestTracker>().To<LastWwwRequestTracker>().ToSingleton().CrossContext();
            injectionBinder.Bind<WwwRequestErrorLogDataProvider>().To<WwwRequestErrorLogDataProvider>().ToSingleton().CrossContext();
            injectionBinder.Bind<BravoNor.NetworkRequest.ShowForegroundNetworkRequestSpinnerSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<BravoNor.NetworkRequest.ShowBackgroundNetworkRequestSpinnerSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<BravoNor.NetworkRequest.HideForegroundNetworkRequestSpinnerSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<BravoNor.NetworkRequest.HideBackgroundNetworkRequestSpinnerSignal>().ToSingleton().CrossContext();
            // On Windows, PCResolutionHandler and OriginAchievementManager are bound. Any other
            // platform gets NullResolutionHandler and GpgsAchievementManager. Both branches bind
            // the same two interfaces, so both are bound on every platform.
            if (instance.IsWindows(false))
            {
                injectionBinder.Bind<BravoNor.Utilities.IResolutionHandler>().To<BravoNor.Utilities.PCResolutionHandler>().ToSingleton().CrossContext();
                injectionBinder.Bind<BravoNor.Common.IAchievementManager>().To<BravoNor.Common.OriginAchievementManager>().ToSingleton().CrossContext();
            }
            else
            {
                injectionBinder.Bind<BravoNor.Utilities.IResolutionHandler>().To<BravoNor.Utilities.NullResolutionHandler>().ToSingleton().CrossContext();
                injectionBinder.Bind<BravoNor.Common.IAchievementManager>().To<BravoNor.Common.GpgsAchievementManager>().ToSingleton().CrossContext();
            }
            injectionBinder.Bind<BravoNor.Common.ViewConfigurator>().ToSingleton().CrossContext();
        }

        /// <summary>
        /// Pairs each view type with its mediator. Strange creates the mediator when a view of that
        /// type registers with the context.
        /// </summary>
        private static void BindApplicationMediationBindings(IMediationBinder mediationBinder)
        {
            DefineReader instance = DefineReader.GetInstance();
            mediationBinder.Bind<BravoNor.Identity.OnlineRequiredForIdentityView>().To<BravoNor.Identity.OnlineRequiredForIdentityMediator>();
            mediationBinder.Bind<BravoNor.Identity.OnlineRequiredForIdentityReconciliationView>().To<BravoNor.Identity.OnlineRequiredForIdentityReconciliationMediator>();
            mediationBinder.Bind<BravoNor.Social.OnlineRequiredForSocialFeaturesView>().To<BravoNor.Social.OnlineRequiredForSocialFeaturesMediator>();
            mediationBinder.Bind<BravoNor.Common.ScreenShaker>().To<BravoNor.Common.ScreenShakerMediator>();
            mediationBinder.Bind<BravoNor.SplashScreen.SplashScreenView>().To<BravoNor.SplashScreen.SplashScreenViewMediator>();
            mediationBinder.Bind<BravoNor.SplashScreen.InitScreenView>().To<BravoNor.SplashScreen.InitScreenViewMediator>();
            mediationBinder.Bind<BravoNor.LandingScreen.LandingScreenPlantHqView>().To<BravoNor.LandingScreen.LandingScreenPlantHqViewMediator>();
            mediationBinder.Bind<BravoNor.LandingScreen.LandingScreenZombiesHqView>().To<BravoNor.LandingScreen.LandingScreenZombiesHqViewMediator>();
            mediationBinder.Bind<BravoNor.LandingScreen.LandingScreenArenaView>().To<BravoNor.LandingScreen.LandingScreenArenaViewMediator>();
            mediationBinder.Bind<BravoNor.Common.FormattedCountDownTextUpdaterView>().To<BravoNor.Common.FormattedCountDownTextUpdaterViewMediator>();
            mediationBinder.Bind<BravoNor.GameOver.SingleRewardGameOverView>().To<BravoNor.GameOver.SingleRewardGameOverViewMediator>();
            mediationBinder.Bind<BravoNor.GameOver.CardRewardChoiceView>().To<BravoNor.GameOver.CardRewardChoiceViewMediator>();
            mediationBinder.Bind<BravoNor.GameOver.StarRewardsScreenView>().To<BravoNor.GameOver.StarRewardsScreenViewMediator>();
            mediationBinder.Bind<BravoNor.HeroSelect.DeckNameScreenView>().To<BravoNor.HeadQuarters.DeckNameScreenViewMediator>();
            mediationBinder.Bind<BravoNor.UI.CardBookView>().To<BravoNor.UI.CardBookViewMediator>();
            mediationBinder.Bind<BravoNor.LandingScreen.AlmanacCounterView>().To<BravoNor.LandingScreen.AlmanacCounterViewMediator>();
            mediationBinder.Bind<BravoNor.Common.AssetBundles.AssetBundlesDownloadProgressView>().To<BravoNor.Common.AssetBundles.AssetBundlesDownloadProgressViewMediator>();
            mediationBinder.Bind<BravoNor.Store.StoreButtonView>().To<BravoNor.Store.StoreButtonViewMediator>();
            mediationBinder.Bind<BravoNor.Quests.QuestButtonView>().To<BravoNor.Quests.QuestButtonViewMediator>();
            mediationBinder.Bind<BravoNor.UI.HudView>().To<BravoNor.UI.HudViewMediator>();
            mediationBinder.Bind<BravoNor.UI.BottomHudView>().To<BravoNor.UI.BottomHudViewMediator>();
            mediationBinder.Bind<BravoNor.Common.GemCounterView>().To<BravoNor.Common.GemCounterViewMediator>();
            mediationBinder.Bind<BravoNor.Store.LandingScreenStoreTutorialView>().To<BravoNor.Store.LandingScreenStoreTutorialViewMediator>();
            mediationBinder.Bind<BravoNor.Common.NavigationButtonView>().To<BravoNor.Common.NavigationButtonViewMediator>();
            mediationBinder.Bind<BravoNor.HeadQuarters.PlantHqViewElement>().To<BravoNor.HeadQuarters.PlantHqViewElementMediator>();
            mediationBinder.Bind<BravoNor.LandingScreen.LandingScreenHqOverlay>().To<BravoNor.LandingScreen.LandingScreenHqOverlayMediator>();
            mediationBinder.Bind<BravoNor.GameOver.PostGameProgressView>().To<BravoNor.GameOver.PostGameProgressViewMediator>();
            mediationBinder.Bind<BravoNor.Cheats.CheatsPerformanceMetricsView>().To<BravoNor.Cheats.CheatsPerformanceMetricsViewMediator>();
            mediationBinder.Bind<BravoNor.Common.NetworkRequestSpinnerView>().To<BravoNor.Common.NetworkRequestSpinnerMediator>();
            mediationBinder.Bind<AppEventCatcherView>().To<AppEventCatcherViewMediator>();
            mediationBinder.Bind<BravoNor.Common.ScreenCloser>().To<BravoNor.Common.ScreenCloserMediator>();
            mediationBinder.Bind<BravoNor.UI.InboxBadgeCounterView>().To<BravoNor.UI.InboxBadgeCounterViewMediator>();
            // AndroidBackButtonView is mediated on every platform. On Windows it is mediated by
            // PCEscapeViewMediator, and elsewhere by AndroidBackButtonViewMediator.
            if (instance.IsWindows(true))
            {
                mediationBinder.Bind<BravoNor.Common.AndroidBackButtonView>().To<BravoNor.Common.PCEscapeViewMediator>();
            }
            else
            {
                mediationBinder.Bind<BravoNor.Common.AndroidBackButtonView>().To<BravoNor.Common.AndroidBackButtonViewMediator>();
            }
            // Shared mediation bindings are added after the application's own ones.
            CommonMediationBindings.AddCommonBindings(mediationBinder);
        }

        /// <summary>
        /// Maps signals to the commands they trigger. A signal bound to several commands without
        /// InSequence runs all of them when it is dispatched. With InSequence, each command starts
        /// only after the previous one has finished, including one that retains itself for
        /// asynchronous work.
        /// </summary>
        private static void BindApplicationCommandBindings(ICommandBinder commandBinder)
        {
            commandBinder.Bind<BravoNor.Inventory.FixupDecksSignal>().To<BravoNor.Inventory.FixupDecksCommand>();
            commandBinder.Bind<BravoNor.GameOver.NotifyGameOverFlowCoordinatorExtraScreenShownSignal>().To<BravoNor.GameOver.NotifyGameOverFlowCoordinatorExtraScreenShownCommand>();
            commandBinder.Bind<BravoNor.GameOver.NotifyGameOverFlowCoordinatorExtraScreenClosedSignal>().To<BravoNor.GameOver.NotifyGameOverFlowCoordinatorExtraScreenClosedCommand>();
            commandBinder.Bind<BravoNor.Progression.ResetFunnelProgressSignal>().To<BravoNor.Progression.ResetFunnelProgressCommand>();
            commandBinder.Bind<BravoNor.Common.ShowPlantNarrativeMomentSignal>().To<BravoNor.HeadQuarters.ShowPlantHqUnlockNarrativeCommand>();
            commandBinder.Bind<BravoNor.SplashScreen.ShowPrologueNarrativeSignal>().To<BravoNor.SplashScreen.ShowPrologueNarrativeCommand>();
            // The command that shows the next screen after the splash finishes first.
            // StartTimeSinceLastActionTrackerCommand runs next, and LogStartupTimeCommand runs
            // last.
            commandBinder.Bind<BravoNor.Common.ShowWhateverIsAfterTheSplashScreenSignal>().To<BravoNor.Progression.ShowWhateverIsAfterTheSplashScreenCommand>().To<BravoNor.Game.StartTimeSinceLastActionTrackerCommand>().To<BravoNor.Game.LogStartupTimeCommand>().InSequence();
            commandBinder.Bind<BravoNor.Common.ShowPlantHeadQuartersSignal>().To<BravoNor.HeadQuarters.ShowPlantHeadQuartersCommand>();
            commandBinder.Bind<BravoNor.Common.ShowZombieHeadQuartersSignal>().To<BravoNor.HeadQuarters.ShowZombieHeadQuartersCommand>();
            commandBinder.Bind<NavigateToScreenSignal>().To<BravoNor.Common.NavigateToScreenCommand>();
            // ShowPVPSignal runs only the persona-name check. Setting and showing PvP is bound to
            // the separate ShowPVPValidatedSignal on the next line.
            commandBinder.Bind<BravoNor.PVP.ShowPVPSignal>().To<BravoNor.Social.VerifyPersonaNameSelectedForPVPCommand>();
            commandBinder.Bind<BravoNor.PVP.ShowPVPValidatedSignal>().To<SetPvpCommand>().To<BravoNor.PVP.ShowPvpCommand>();
            // The current context is destroyed before the previous level is shown, strictly in
            // that order.
            commandBinder.Bind<ShowPreviousLevelSignal>().To<DestroyCurrentContextCommand>().To<ShowPreviousLevelCommand>().InSequence();
            // Each show or hide signal runs both of its spinner commands. These two bindings are
            // not sequenced.
            commandBinder.Bind<BravoNor.NetworkRequest.ShowScreenBlockingNetworkRequestSpinnerSignal>().To<BravoNor.NetworkRequest.ShowScreenBlockingNetworkRequestSpinnerCommand>().To<BravoNor.NetworkRequest.ShowNetworkRequestSpinnerCommand>();
            commandBinder.Bind<BravoNor.NetworkRequest.HideScreenBlockingNetworkRequestSpinnerSignal>().To<BravoNor.NetworkRequest.HideScreenBlockingNetworkRequestSpinnerCommand>().To<BravoNor.NetworkRequest.HideNetworkRequestSpinnerCommand>();
        }

        /// <summary>
        /// Binds components found on the root GameObject as cross-context values. The first type
        /// argument is the key, and the second is the component type searched for.
        /// </summary>
        private void BindComponents(GameObject rootView)
        {
            this.BindComponent<LevelLoader, UnityLevelLoader>(rootView);
            this.BindComponent<BravoNor.Common.HeroesCopernicusComponent, BravoNor.Common.HeroesCopernicusComponent>(rootView);
            this.BindComponent<BravoNor.Common.HeroesGatsComponent, BravoNor.Common.HeroesGatsComponent>(rootView);
            this.BindComponent<BravoNor.Swrve.IHeroesSwrveComponent, BravoNor.Swrve.HeroesSwrveComponent>(rootView);
            this.BindComponent<BravoNor.LocalNotifications.HeroesLocalNotificationComponent, BravoNor.LocalNotifications.HeroesLocalNotificationComponent>(rootView);
            this.BindComponent<BravoNor.Quests.HeroesQuestSettings, BravoNor.Quests.HeroesQuestSettingsComponent>(rootView);
            this.BindComponent<BravoNor.Identity.UnityEditorIdentityProviderComponent, BravoNor.Identity.UnityEditorIdentityProviderComponent>(rootView);
            this.BindComponent<InputNotifier, InputNotifierComponent>(rootView);
            this.BindComponent<BravoNor.Common.AsyncScheduler, BravoNor.Common.AsyncSchedulerComponent>(rootView);
            this.BindComponent<BravoNor.Common.AutoGUISoundEventGenerator, BravoNor.Common.AutoGUISoundEventGenerator>(rootView);
            this.BindComponent<BravoNor.Game.CameraController, BravoNor.Game.CameraController>(rootView);
            this.BindComponent<BravoNor.Common.GatsConfig, BravoNor.Common.HeroesGatsConfig>(rootView);
            this.BindComponent<BravoNor.Utilities.DebugCanvasRoot, BravoNor.Utilities.DebugCanvasRoot>(rootView);
        }

        private void BindComponent<I, C>(GameObject rootView)
        {
            Component component = rootView.GetComponent(typeof(C));
            if (component != null)
            {
                this.injectionBinder.Bind(typeof(I)).ToValue(component).CrossContext();
            }
        }

        /// <summary>
        /// Supplies the base context with the AppStartSignal instance resolved through this
        /// context's injector.
        /// </summary>
        protected override Signal GetStartSignal()
        {
            return this.injectionBinder.GetInstance<AppStartSignal>();
        }

        public enum AppRootBindingNames
        {
            ResourceLoader
        }

        public enum RemoteServiceType
        {
            FakeLocal,
            Remote
        }
    }
}
