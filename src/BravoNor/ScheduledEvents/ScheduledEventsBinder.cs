/*
 * Registers the scheduled-events feature with the injection framework. Services, models and the
 * boosts-updated signal become cross-context singletons, signals are mapped to the commands they
 * trigger, and views are mapped to their mediators. The reporter and tracker interfaces are mapped
 * to concrete classes, so consumers inject the interface.
 */
using UnityEngine;
using strange.extensions.context.api;
using strange.extensions.context.impl;
using strange.extensions.mediation.api;
using strange.extensions.mediation.impl;
using BravoNor.Application;

namespace BravoNor.ScheduledEvents
{
    public class ScheduledEventsBinder : MvcsContextBinder
    {

        /// <summary>
        /// Returns a new binder on every call rather than a shared instance.
        /// </summary>
        public static ScheduledEventsBinder GetInstance()
        {
            return new ScheduledEventsBinder();
        }

        public override void BindInjections(strange.extensions.injector.api.IInjectionBinder injectionBinder)
        {
            // CrossContext makes each singleton visible to other contexts, so every context that
            // injects these types shares one instance.
            injectionBinder.Bind<JsonEventsConfigurationDataReaderService>().ToSingleton().CrossContext();
            // Consumers that inject EventsConfigurationDataService receive the JSON-backed
            // implementation.
            injectionBinder.Bind<EventsConfigurationDataService>().To<JsonEventsConfigurationDataService>().ToSingleton().CrossContext();

            injectionBinder.Bind<ScheduledEventsUtility>().ToSingleton().CrossContext();
            injectionBinder.Bind<ScheduledEventBoostProvider>().ToSingleton().CrossContext();

            injectionBinder.Bind<PurchaseEventPointsUtility>().ToSingleton().CrossContext();
            injectionBinder.Bind<PurchaseEventBoostsTopOffUtility>().ToSingleton().CrossContext();
            // Held as a singleton, so the same instance reaches both the code that dispatches it
            // and listeners such as ScheduledEventsBoostMultiplierViewMediator.
            injectionBinder.Bind<ScheduledEventBoostsUpdatedSignal>().ToSingleton().CrossContext();

            injectionBinder.Bind<ScheduledEventsSnapshotModel>().ToSingleton().CrossContext();

            injectionBinder.Bind<CopernicusEvents.IScheduledEventUIBehaviorEventReporter>().To<CopernicusEvents.ScheduledEventUIBehaviorEventReporter>().ToSingleton().CrossContext();
            injectionBinder.Bind<CopernicusEvents.IScheduledEventBoostTracker>().To<CopernicusEvents.ScheduledEventBoostTracker>().ToSingleton().CrossContext();
            injectionBinder.Bind<CopernicusEvents.IScheduledEventGameplayRewardsTracker>().To<CopernicusEvents.ScheduledEventGameplayRewardsTracker>().ToSingleton().CrossContext();
            injectionBinder.Bind<CopernicusEvents.IScheduledEventGameCurrencyEventReporter>().To<CopernicusEvents.ScheduledEventGameCurrencyEventReporter>().ToSingleton().CrossContext();

            injectionBinder.Bind<ScheduledEventLandingScreenEventGenerator>().ToSingleton().CrossContext();

            injectionBinder.Bind<AvailableCardsService>().ToSingleton().CrossContext();
        }

        public override void BindCommands(strange.extensions.command.api.ICommandBinder commandBinder)
        {
            // Dispatching each signal runs the command paired with it.
            commandBinder.Bind<ShowScheduledEventHubSignal>().To<ShowScheduledEventHubCommand>();
            commandBinder.Bind<ShowScheduledEventInfoScreenSignal>().To<ShowScheduledEventInfoScreenCommand>();
            commandBinder.Bind<MarkScheduledEventsAsStartedOrDoneSignal>().To<MarkScheduledEventsAsStartedOrDoneCommand>();
            commandBinder.Bind<MarkOldEventsAsStartedAndDoneSignal>().To<MarkOldEventsAsStartedAndDoneCommand>();
        }

        public override void BindMediators(IMediationBinder mediationBinder)
        {
            // When one of these views registers, the framework creates its mediator and injects
            // the view into it, as ScheduledEventsBoostMultiplierViewMediator receives its View
            // property.
            mediationBinder.BindView<ScheduledEventHubButtonView>().ToMediator<ScheduledEventHubButtonMediator>();
            mediationBinder.BindView<ScheduledEventHubScreenView>().ToMediator<ScheduledEventHubScreenMediator>();
            mediationBinder.BindView<ScheduledEventInfoScreenView>().ToMediator<ScheduledEventInfoScreenMediator>();
            mediationBinder.BindView<ScheduledEventBoostIconView>().ToMediator<ScheduledEventBoostIconMediator>();
            mediationBinder.BindView<ScheduledEventPurchasePointsView>().ToMediator<ScheduledEventPurchasePointsMediator>();
            mediationBinder.BindView<ScheduledEventsPurchaseBoostsTopOffView>().ToMediator<ScheduledEventsPurchaseBoostsTopOffMediator>();
            mediationBinder.BindView<ScheduledEventsBoostMultiplierView>().ToMediator<ScheduledEventsBoostMultiplierViewMediator>();
        }
    }
}
