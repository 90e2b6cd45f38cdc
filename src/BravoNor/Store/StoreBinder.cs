/*
 * Registers the store feature with the StrangeIoC context in three passes: BindInjections maps
 * service, model and signal types to implementations, BindMediators pairs store views with their
 * mediators, and BindCommands maps signals to the commands they trigger. Most injections are
 * CrossContext singletons, so one instance is shared by every context that injects the type.
 * DefineReader platform checks choose which purchase and store service classes are bound, and
 * which finalize command ends the fulfilled-purchase sequence. Several interfaces are bound more
 * than once under names from the nested PurchaseFlow enum, so consumers pick the real or cheat
 * implementation by injecting with a name.
 */
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.Core.Utilities;
using BravoNor.Draper;
using BravoNor.Identity;
using BravoNor.Inventory;
using BravoNor.NetworkRequest;
using BravoNor.PackOpening;
using BravoNor.Purchasing;
using BravoNor.ScheduledEvents;
using strange.extensions.command.api;
using strange.extensions.context.api;
using strange.extensions.injector.api;
using strange.extensions.mediation.api;
using strange.framework.api;

namespace BravoNor.Store
{
	public class StoreBinder : MvcsContextBinder
	{
		public StoreBinder()
		{
		}
		
		/// <summary>
		/// Builds a fresh binder on each call; nothing is cached, so two calls return separate
		/// objects.
		/// </summary>
		public static StoreBinder GetInstance()
		{
			return new StoreBinder();
		}

		public override void BindInjections(IInjectionBinder injectionBinder)
		{
			// One DefineReader is fetched and reused for both the editor check and the Windows
			// check below.
			DefineReader defineReader = DefineReader.GetInstance();
			// In the editor the unnamed PlatformStoreService is the cheat store service itself,
			// and the Real purchase name resolves to CheatPurchaseFlowPlatformPurchaseService, the
			// same class bound under the Cheat name further down, so both flow names reach the
			// cheat purchase service there.
			if (defineReader.IsEditor())
			{
				injectionBinder.Bind<PlatformStoreService>().To<CheatPlatformStoreService>().ToSingleton().CrossContext();
				injectionBinder.Bind<PlatformPurchaseService>().ToName(PurchaseFlow.Real).To
					<CheatPurchaseFlowPlatformPurchaseService>().ToSingleton().CrossContext();
			}
			else
			{
				// Outside the editor the cheat store service is registered under a name instead of
				// as the default, leaving the unnamed slot for CheatablePlatformStoreService,
				// which is bound after the platform branch.
				injectionBinder.Bind<PlatformStoreService>().To<CheatPlatformStoreService>()
					.ToName(PlatformStoreServiceNamedInjection.CheatPlatformStoreService).ToSingleton().CrossContext();
				// IsWindows is called with false here, while BindCommands makes its own call with
				// true, so the two platform choices in this binder come from separate calls.
				if (defineReader.IsWindows(false))
				{
					// Windows builds get the Origin purchase and store services; the store service
					// goes under the Release name, so it sits beside the named cheat store
					// service.
					injectionBinder.Bind<PlatformPurchaseService>().ToName(PurchaseFlow.Real).To
						<OriginPlatformPurchaseService>().ToSingleton().CrossContext();
					injectionBinder.Bind<PlatformStoreService>().To<OriginPlatformStoreService>()
						.ToName(PlatformStoreServiceNamedInjection.ReleasePlatformStoreService).ToSingleton().CrossContext();
				}
				else
				{
					// Other platforms use the Nimble services, plus a
					// NimbleRecoveredTransactionHandler singleton that only this branch registers.
					injectionBinder.Bind<PlatformPurchaseService>().ToName(PurchaseFlow.Real).To
						<NimblePlatformPurchaseService>().ToSingleton().CrossContext();
					injectionBinder.Bind<NimbleRecoveredTransactionHandler>().ToSingleton().CrossContext();
					injectionBinder.Bind<PlatformStoreService>().To<NimblePlatformStoreService>()
						.ToName(PlatformStoreServiceNamedInjection.ReleasePlatformStoreService).ToSingleton().CrossContext();
				}
				// The unnamed default for non-editor builds: an injection without a name gets this
				// class, while the named Cheat and Release store services stay reachable by their
				// names.
				injectionBinder.Bind<PlatformStoreService>().To<CheatablePlatformStoreService>().ToSingleton().CrossContext();
			}

			// Everything from here to the end of the method is bound the same way on every
			// platform.
			injectionBinder.Bind<PackDataConverter>().ToSingleton().CrossContext();
			
			// Signals are cross-context singletons so a dispatch in one context reaches listeners
			// added in another; a second instance would carry its own separate listener list.
			injectionBinder.Bind<OneClickPurchaseFlowStartedSignal>().ToSingleton().CrossContext();
			injectionBinder.Bind<PurchaseRequestCompletedSignal>().ToSingleton().CrossContext();
			injectionBinder.Bind<RequestStoreContentSignal>().ToSingleton().CrossContext();
			injectionBinder.Bind<OnOffersLoadedSignal>().To<OnOffersLoadedSignal>().ToSingleton().CrossContext();
			injectionBinder.Bind<OnOffersNotAvailableSignal>().To<OnOffersNotAvailableSignal>().ToSingleton().CrossContext();
			injectionBinder.Bind<UnfulfilledReceiptRegisteredSignal>().ToSingleton().CrossContext();
			injectionBinder.Bind<UnfulfilledPurchaseTrackingChangedSignal>().ToSingleton().CrossContext();
			injectionBinder.Bind<StoreButtonViewBadgeCountChangedSignal>().ToSingleton().CrossContext();
			injectionBinder.Bind<ClearAllUnopenedPacksOnServerSignal>().ToSingleton().CrossContext();
			injectionBinder.Bind<InitializePackOpeningSceneFromPlayerInventorySignal>().ToSingleton().CrossContext();
			injectionBinder.Bind<PackOpeningFinishedSignal>().ToSingleton().CrossContext();
			injectionBinder.Bind<PackOpenedSignal>().ToSingleton().CrossContext();

			// Two AsyncStringGetter implementations share one interface and are told apart by
			// JsonTargetedOffersServiceNamedInjection names, so the persistent store placement and
			// the featured tab placement each have their own getter.
			injectionBinder.Bind<AsyncStringGetter>().ToName(JsonTargetedOffersServiceNamedInjection.PersistentStoreDatasource)
				.To<PersistentStoreDraperPlacementAsyncStringGetter>().ToSingleton().CrossContext();
			injectionBinder.Bind<AsyncStringGetter>().ToName(JsonTargetedOffersServiceNamedInjection.FeaturedOffersDatasource)
				.To<FeaturedStoreTabDraperPlacementAsyncStringGetter>().ToSingleton().CrossContext();
			injectionBinder.Bind<TargetedOffersService>().To<JsonTargetedOffersService>()
				.ToSingleton().CrossContext();
			injectionBinder.Bind<OfferParser>().To<OfferParser>().ToSingleton().CrossContext();
			injectionBinder.Bind<NonCashCurrencyStringFormatter>().ToSingleton().CrossContext();
			injectionBinder.Bind<StoreOfferProvider>().ToSingleton().CrossContext();
			injectionBinder.Bind<StoreOfferGenerator>().ToSingleton().CrossContext();
			injectionBinder.Bind<StoreOffersService>().To<UnityStoreOffersService>().ToSingleton().CrossContext();
			injectionBinder.Bind<MiniStoreService>().ToSingleton().CrossContext();
			injectionBinder.Bind<NimbleCatalogProvider>().To<NimbleCatalogProviderImpl>().ToSingleton().CrossContext();
			injectionBinder.Bind<UnfulfilledPurchaseTracker>().To<UnfulfilledPurchaseTrackerImpl>().ToSingleton().CrossContext();
			injectionBinder.Bind<INewStoreOffersTracker>().To<NewStoreOffersTracker>().ToSingleton().CrossContext();
			injectionBinder.Bind<PurchasingPlatformProvider>().To<UnityPurchasingPlatformProvider>().ToSingleton().CrossContext();
			injectionBinder.Bind<QuestBasedStoreOfferCacheInvalidator>().ToSingleton().CrossContext();
			
			// Cheat purchase flow: request handling, SKU validation and platform purchase are each
			// bound under PurchaseFlow.Cheat, mirroring the Real bindings, so a consumer switches
			// flows by name alone.
			injectionBinder.Bind<CheatPurchaseFlowContext>().To<CheatPurchaseFlowContextImpl>().ToSingleton().CrossContext();
			injectionBinder.Bind<PurchaseRequestHandlerService>().ToName(PurchaseFlow.Cheat).To<CheatPurchaseFlowPurchaseRequestHandlerService>().ToSingleton().CrossContext();
			injectionBinder.Bind<SkuValidationService>().ToName(PurchaseFlow.Cheat).To<CheatPurchaseFlowSkuValidationService>().ToSingleton().CrossContext();
			injectionBinder.Bind<PlatformPurchaseService>().ToName(PurchaseFlow.Cheat).To<CheatPurchaseFlowPlatformPurchaseService>().ToSingleton().CrossContext();
			
			// The factory is called here, while BindInjections runs, and the one wrapper object it
			// returns is handed to every injection of HeroesNimbleMtxWrapper.
			injectionBinder.Bind<HeroesNimbleMtxWrapper>().To(new HeroesNimbleMtxFactoryImpl().GetInstance()).ToSingleton().CrossContext();
			injectionBinder.Bind<PurchaseRequestHandlerService>().ToName(PurchaseFlow.Real).To<RealPurchaseFlowRequestHandlerService>().ToSingleton().CrossContext();
			// SKU validation for the Real flow uses LocalAlwaysSucceedsSkuValidationService on
			// every platform.
			injectionBinder.Bind<SkuValidationService>().ToName(PurchaseFlow.Real).To<LocalAlwaysSucceedsSkuValidationService>().ToSingleton().CrossContext();
			
			// Chained Bind calls put both fulfillment interfaces on one binding, so cash and gem
			// fulfillment share a single ServerPurchaseFulfillmentService instance.
			injectionBinder.Bind<PurchaseWithCashFulfillmentService>().Bind<PurchaseWithGemsFulfillmentService>().To<ServerPurchaseFulfillmentService>().ToSingleton().CrossContext();
			injectionBinder.Bind<PurchaseFulfillmentService>().To<CompositePurchaseFulfillmentService>().ToSingleton().CrossContext();

			injectionBinder.Bind<PurchaseHistoryUpdatedSignal>().ToSingleton().CrossContext();
			// PurchaseInfoProvider and PurchaseHistoryProvider resolve to the same
			// PurchaseHistoryProvider singleton, so both views of purchase history come from one
			// object.
			injectionBinder.Bind<PurchaseInfoProvider>().Bind<PurchaseHistoryProvider>()
				.To<PurchaseHistoryProvider>().ToSingleton().CrossContext();
			injectionBinder.Bind<PurchaseHistorySummaryPersister>()
				.To<PurchaseHistorySummaryPersister>().ToSingleton().CrossContext();
			injectionBinder.Bind<PurchaseHistorySummaryMigrator>().ToSingleton().CrossContext();

			injectionBinder.Bind<StoreOffersHolder>().ToSingleton().CrossContext();
			injectionBinder.Bind<StoreTutorialModel>().ToSingleton().CrossContext();
			
			// The loadable screens and the offers builder have no ToSingleton, so each injection
			// creates a new instance instead of sharing one.
			injectionBinder.Bind<StoreLoadableScreen>().To<StoreLoadableScreen>().CrossContext();
			injectionBinder.Bind<OutOfCurrencyStoreLoadableScreen>().To<OutOfCurrencyStoreLoadableScreen>().CrossContext();
			injectionBinder.Bind<OutOfCurrencyStoreOffersBuilder>().To<OutOfCurrencyStoreOffersBuilder>().CrossContext();
			injectionBinder.Bind<MiniStoreLoadableScreen>().CrossContext();
			injectionBinder.Bind<ChangeStoreScrollabilitySignal>().ToSingleton().CrossContext();
			
			injectionBinder.Bind<UnopenedPacksService>()
				.ToSingleton().CrossContext();
			injectionBinder.Bind<BackgroundInventorySyncer>().ToSingleton().CrossContext();
			
			injectionBinder.Bind<LocalDataLocalCurrencyUpdater>().ToSingleton().CrossContext();
			injectionBinder.Bind<StoreCurrencyProvider>().To<NimbleCatalogCurrencyProvider>().ToSingleton().CrossContext();
			
			injectionBinder.Bind<PersistentStoreModel>().ToSingleton().CrossContext();
			
			injectionBinder.Bind<ShowMiniStoreSignal>().ToSingleton().CrossContext();
			injectionBinder.Bind<ShowStoreTabSignal>().ToSingleton().CrossContext();
			// Singleton but not CrossContext, so the instance is held only by this context's
			// injector.
			injectionBinder.Bind<StoreTutorialScreenManager>().ToSingleton();
			injectionBinder.Bind<PurchasableHeroDecider>().ToSingleton().CrossContext();
			injectionBinder.Bind<ShowPackOpeningScreenSignal>().ToSingleton().CrossContext();

			injectionBinder.Bind<IStoreButtonViewBadgeCountAggregator>().To<StoreButtonViewBadgeCountAggregator>()
				.ToSingleton().CrossContext();
			
			// The pack opening controllers and the preview generator are likewise created anew for
			// each injection.
			injectionBinder.Bind<PackOpeningFatStacksPresentationController>().To<PackOpeningFatStacksPresentationController>().CrossContext();
			injectionBinder.Bind<PackOpeningSummaryScreenController>().To<PackOpeningSummaryScreenController>().CrossContext();
			injectionBinder.Bind<PackPreviewScreenController>().To<PackPreviewScreenController>().CrossContext();
			injectionBinder.Bind<PackPreviewPresentationGenerator>().To<PackPreviewPresentationGenerator>().CrossContext();
		}

		/// <summary>
		/// Each pairing attaches the named mediator to a view instance when that view registers
		/// with the context.
		/// </summary>
		public override void BindMediators(IMediationBinder mediationBinder)
		{
			mediationBinder.Bind<PersistentStoreView>().To<PersistentStoreViewMediator>();
			mediationBinder.Bind<OutOfCurrencyStoreView>().To<OutOfCurrencyStoreViewMediator>();
			mediationBinder.Bind<MiniStoreView>().To<MiniStoreViewMediator>();
			mediationBinder.Bind<CheatPurchaseFlowSelectorView>().To<CheatPurchaseFlowSelectorViewMediator>();
			mediationBinder.Bind<StoreTutorialView>().To<StoreTutorialViewMediator>();
			mediationBinder.Bind<PackOpeningOverlayView>().To<PackOpeningOverlayViewMediator>();
			mediationBinder.Bind<PackOpeningPanelView>().To<PackOpeningPanelViewMediator>();
			mediationBinder.Bind<PackPreviewScreen>().To<PackPreviewScreenMediator>();
			mediationBinder.Bind<PackOpeningFatStacksScreenView>().To<PackOpeningFatStacksScreenMediator>();
			// Registered through BindView, unlike the other pairings in this method, which use
			// Bind.
			mediationBinder.BindView<FreeGemsButtonView>().To<FreeGemsButtonViewMediator>();
		}

		public override void BindCommands(ICommandBinder commandBinder)
		{
			// Two commands without InSequence: both run on dispatch, and a retained
			// GetCatalogCommand does not hold back RequestStoreContentCommand.
			commandBinder.Bind<RequestStoreContentSignal>().To<GetCatalogCommand>().
				To<RequestStoreContentCommand>();
			commandBinder.Bind<StoreTutorialSeenSignal>().To<MarkStoreTutorialSeenCommand>();
			commandBinder.Bind<LandingScreenStoreTutorialSeenSignal>().To<MarkLandingScreenStoreTutorialSeenCommand>();
			// Both a completed purchase and an explicit ForceStoreCacheInvalidationSignal run
			// StoreOfferCacheInvalidator, so either dispatch reaches the same invalidation
			// command.
			commandBinder.Bind<PurchaseMadeSignal>().To<StoreOfferCacheInvalidator>();
			commandBinder.Bind<PurchaseHistoryResultsReceivedSignal>().To<PersistPurchaseHistorySummaryCommand>();
			commandBinder.Bind<SyncPurchaseHistorySignal>().To<SyncPurchaseHistorySummaryCommand>();
			commandBinder.Bind<ForceStoreCacheInvalidationSignal>().To<StoreOfferCacheInvalidator>();
			commandBinder.Bind<StartOneClickPurchaseSignal>().To<StartOneClickPurchaseCommand>();
			commandBinder.Bind<OneClickPurchaseFlowStartedSignal>().To<NotifyGameOverFlowCoordinatorOneClickPurchaseFlowStartedCommand>();
			commandBinder.Bind<OneClickPurchaseFlowFinishedSignal>().To<NotifyGameOverFlowCoordinatorOneClickPurchaseFlowFinishedCommand>();
			commandBinder.Bind<PackOpeningFinishedSignal>().To<PackOpeningFinishedCommand>();
			commandBinder.Bind<InitializePackOpeningSceneFromPlayerInventorySignal>().To<InitializePackOpeningSceneFromPlayerInventoryCommand>();
			commandBinder.Bind<ShowCheatPurchaseFlowSelectorSignal>().To<ShowCheatPurchaseFlowSelectorCommand>();
			commandBinder.Bind<TryPurchaseSignal>().To<TryPurchaseCommand>();
			commandBinder.Bind<InitiatePurchaseSignal>().To<InitiatePurchaseCommand>();
			commandBinder.Bind<InitiateCheatPurchaseSignal>().To<InitiateCheatPurchaseCommand>();
			commandBinder.Bind<MarkAllUnopenedPacksAsOpenedSignal>().To<MarkAllUnopenedPacksAsOpenedCommand>();
			commandBinder.Bind<ClearAllUnopenedPacksOnServerSignal>().To<ClearAllUnopenedPacksOnServerCommand>();
			commandBinder.Bind<PackOpenedSignal>().To<PackOpenedMetricsCommand>();
			commandBinder.Bind<ShowStoreSignal>().To<ShowStoreCommand>();
			commandBinder.Bind<ShowMiniStoreSignal>().To<ShowMiniStoreCommand>();
			commandBinder.Bind<ShowPackPreviewScreenSignal>().To<ShowPackPreviewScreenCommand>();
			commandBinder.Bind<ShowPackPreviewFromPlatformSkuSignal>().To<ShowPackPreviewFromPlatformSkuCommand>();
			commandBinder.Bind<PurchaseHistoryUpdatedSignal>().To<CheckForScheduledEventBoostTopOffFulfillmentCommand>();
			// Both commands run for every completed request, not in sequence.
			commandBinder.Bind<PurchaseRequestCompletedSignal>().To<RecordPurchaseRequestCompletionUIBehaviorProgressCommand>().To<RecordCardsPurchasedCommand>();
			// InSequence makes each command wait for the one before it, so the overlay is shown
			// before the purchase is handled, and the spinner, overlay and gem store are all
			// hidden before FinalizePurchaseRequestCommand runs; a command that fails stops the
			// rest of the chain.
			commandBinder.Bind<HandlePurchaseOrPopGemStoreSignal>()
				.To<ShowPurchaseOverlayCommand>()
				.To<HandlePurchaseOrPopGemStoreCommand>()
				.To<HideScreenBlockingNetworkRequestSpinnerCommand>()
				.To<HidePurchaseOverlayCommand>()
				.To<HideGemStoreCommand>()
				.To<FinalizePurchaseRequestCommand>().InSequence();
			// The same overlay bracket around fulfilling every pending purchase, with
			// FireActionFromSignalCommand running only after the overlay is hidden.
			commandBinder.Bind<HandleFulfillAllUnfulfilledPurchasesSignal>().To<ShowPurchaseOverlayCommand>().To<HandleFulfillAllUnfulfilledPurchasesCommand>().To
				<HidePurchaseOverlayCommand>().To<FireActionFromSignalCommand>().InSequence();
			commandBinder.Bind<CheatApproveNextDeferredPurchaseSignal>().To<CheatApproveNextDeferredPurchaseCommand>();
			commandBinder.Bind<CheatDenyNextDeferredPurchaseSignal>().To<CheatDenyNextDeferredPurchaseCommand>();
			commandBinder.Bind<HandlePurchaseFulfillmentSignal>().To<HandlePurchaseFulfillmentCommand>();
			commandBinder.Bind<HandlePurchaseRequestSignal>().To<HandlePurchaseRequestCommand>();
			// The overlay stays up until SyncAfterPurchaseCommand completes.
			commandBinder.Bind<SyncAfterPurchaseSignal>().To<SyncAfterPurchaseCommand>().To<HidePurchaseOverlayCommand>().
				InSequence();
			commandBinder.Bind<ShowGemStoreSignal>().To<ShowGemStoreCommand>();
			// The spinner and the purchase overlay are cleared first, before
			// ShowPackOpeningScreenCommand runs.
			commandBinder.Bind<ShowPackOpeningScreenSignal>().To<HideScreenBlockingNetworkRequestSpinnerCommand>().
				To<HidePurchaseOverlayCommand>()
				.To<ShowPackOpeningScreenCommand>().InSequence();
			// The shared first step removes the purchase from the unfulfilled tracker; the
			// platform branch then appends its store-specific finalize command and marks the
			// binding InSequence, so removal completes before finalizing starts.
			var finalizeFulfilledPurchaseCommand = commandBinder.Bind<FinalizeFulfilledPurchaseSignal>()
				.To<RemoveFulfilledPurchaseFromUnfulfilledPurchaseTrackerCommand>();
			if (DefineReader.GetInstance().IsWindows(true))
			{
				finalizeFulfilledPurchaseCommand.To<OriginFinalizeFulfilledPurchaseCommand>().InSequence();
			}
			else
			{
				finalizeFulfilledPurchaseCommand.To<NimbleFinalizeFulfilledPurchaseCommand>().InSequence();
			}
		}
		
		/// <summary>
		/// Keys for named bindings: the purchase-related services above are registered under Real
		/// and Cheat, and consumers select a flow by injecting with one of these names.
		/// </summary>
		public enum PurchaseFlow
		{
			Real,
			Server,
			FakeRealLocally,
			Cheat
		}
	}
}
