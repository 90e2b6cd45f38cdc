/*
 * Registers Draper types with the injector and maps Draper-related signals to commands. Most
 * bindings are cross-context singletons, so every context sharing this injector gets the same
 * holder, providers, tracker and signals. The commands react to splash-screen, screen-transition
 * and ad-action signals.
 */
namespace BravoNor.Draper
{
    using BravoNor.Application;
    using BravoNor.Common;
    using BravoNor.SplashScreen;
    using strange.extensions.command.api;
    using strange.extensions.injector.api;

    public class DraperBinder : MvcsContextBinder
    {
        public DraperBinder() { }
        public static DraperBinder GetInstance()
        {
            return new DraperBinder();
        }

        /// <summary>
        /// The first binding maps both DraperService and DraperServiceHolder to one
        /// DraperServiceHolder singleton. Code asking for the interface therefore gets the holder,
        /// whose inner service DraperInitializerCommand later replaces.
        /// HeroesDraperAttributesBuilder is bound without ToSingleton, so each injection gets a new
        /// builder with its own cached aggregator.
        /// </summary>
        override public void BindInjections(IInjectionBinder injectionBinder)
        {
            //top-level stuff
            injectionBinder.Bind<DraperService>().Bind<DraperServiceHolder>().To<DraperServiceHolder>().ToSingleton().CrossContext();
            injectionBinder.Bind<DraperAdEventNimbleTelemetryEmitter>().ToSingleton().CrossContext();

            //Draper Attribute Aggregation
            injectionBinder.Bind<StaticDraperAttributesProvider>().ToSingleton().CrossContext();
            injectionBinder.Bind<PurchaseInfoDraperAttributesProvider>().ToSingleton().CrossContext();
            injectionBinder.Bind<TeamInfoDraperAttributesProvider>().ToSingleton().CrossContext();
            injectionBinder.Bind<PlayerProgressDraperAttributesProvider>().ToSingleton().CrossContext();
            injectionBinder.Bind<PvpHistoryDraperAttributesProvider>().ToSingleton().CrossContext();
            injectionBinder.Bind<StorePromoDraperAttributesProvider>().ToSingleton().CrossContext();
            injectionBinder.Bind<DeviceInfoDraperAttributesProvider>().ToSingleton().CrossContext();
            injectionBinder.Bind<TotalHeroUsagesDraperAttributesProvider>().ToSingleton().CrossContext();
            injectionBinder.Bind<ScheduledEventsDraperAttributesProvider>().ToSingleton().CrossContext();
            injectionBinder.Bind<DraperAttributesAggregatorFactoryInterface>().To<DraperAttributesAggregatorFactory>().ToSingleton().CrossContext();

            //Draper Ad Logic
            injectionBinder.Bind<ITimeSinceLastDraperAdTracker>().To<TimeSinceLastDraperAdTracker>().ToSingleton().CrossContext();
            // One shared DraperAdShownSignal across contexts means the dispatch from
            // DraperServiceHolder reaches listeners added in any context.
            injectionBinder.Bind<DraperAdShownSignal>().ToSingleton().CrossContext();

            //Heroes Specific
            injectionBinder.Bind<DraperAttributesBuilderInterface>().To<HeroesDraperAttributesBuilder>();
            injectionBinder.Bind<HeroesDraperClient>().To<HeroesDraperClientImpl>().ToSingleton().CrossContext();
            injectionBinder.Bind<HeroesDraperInterstitialCoordinator>().To<HeroesDraperInterstitialCoordinatorImpl>().ToSingleton().CrossContext();
            injectionBinder.Bind<HeroesNativeAdProviderActionDelegatee>().To<HeroesNativeAdProviderActionDelegatee>().ToSingleton().CrossContext();
            // The same signal type is also bound to ShowScreenFromDraperAdCommand in BindCommands.
            injectionBinder.Bind<ShowScreenSignal>().ToSingleton().CrossContext();
        }

        public override void BindCommands(ICommandBinder commandBinder)
        {
            commandBinder.Bind<ShowScreenSignal>().To<ShowScreenFromDraperAdCommand>();
            commandBinder.Bind<RateUsAdClickedSignal>().To<RateUsAdClickedCommand>();
            commandBinder.Bind<StartedTransitionToScreenSignal>().To<LoadOrCancelLandingScreenDraperInterstitialCommand>();
            // Both commands are bound to the one signal, with the wins-since-session-start command
            // listed first.
            commandBinder.Bind<SplashScreenIsReadySignal>().To<InitializeWinsSinceSessionStartDraperCommand>().To<LoadAndShowSessionStartDraperInterstitialCommand>();
            commandBinder.Bind<DisableDraperInterstitialsSignal>().To<DisableDraperInterstitialsCommand>();
        }
    }
}
