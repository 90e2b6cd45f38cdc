/*
 * Registers the deck feature's services, and its signal-to-command mappings, with the Strange
 * injection and command binders. Most services are cross-context singletons, so the deck holders,
 * the provider and the persisters are single shared instances. DeckSelectedSignal,
 * RefreshDeckSelectionSignal and SyncIfDecksChangedSignal are singletons without CrossContext.
 * Dispatching a bound signal runs its command; for example, DeckSelectedSignal runs
 * SelectDeckCommand.
 */
namespace BravoNor.Decks
{
	using strange.extensions.injector.api;

	using Application;
	using Core.Services;
	using DeckEditor.Selector;
	using Engine;
	using Game;
	using Identity;

	public class DecksBinder : MvcsContextBinder
	{
		public DecksBinder()
		{
		}
		public static DecksBinder GetInstance()
		{
			return new DecksBinder();
		}
		
		public override void BindInjections(IInjectionBinder injectionBinder)
		{
			// There are two DeckDataService bindings. The unnamed one resolves to
			// StripRefillDeckDataService. An injection that asks for the named binding receives
			// JsonDeckDataService instead.
			injectionBinder.Bind<DeckDataService>().To<StripRefillDeckDataService>().ToSingleton().CrossContext();
			injectionBinder.Bind<DeckDataService>().To<JsonDeckDataService>().ToName("FileLoaderServiceForScriptRefillDeckDataService").ToSingleton().CrossContext();
			
			injectionBinder.Bind<ConfigurableDeckDataService>().To<ConfigurableDeckDataService>().ToSingleton().CrossContext();
			
			// Bound without ToSingleton, so each injection gets a new DeckProcessorDecider.
			injectionBinder.Bind<DeckProcessorDecider>().To<DeckProcessorDecider>();
			injectionBinder.Bind<DeckSelectedSignal>().ToSingleton();
			injectionBinder.Bind<SelectedDeckProvider>().ToSingleton().CrossContext();
			injectionBinder.Bind<SelectedDeckPersister>().ToSingleton().CrossContext();
			
			injectionBinder.Bind<RefreshDeckSelectionSignal>().ToSingleton();
			injectionBinder.Bind<SyncIfDecksChangedSignal>().ToSingleton();
			
			injectionBinder.Bind<LocalCustomDeckListPersister>().ToSingleton().CrossContext();
			injectionBinder.Bind<DeckListConverter>().ToSingleton().CrossContext();
			injectionBinder.Bind<CustomDeckListProvider>().To<CustomDeckListProviderImpl>().ToSingleton().CrossContext();

			// PlayerDeckProviderImpl, DecksHolderImpl and DecksDeltaHolderImpl must stay
			// singletons. Their dirty flag and cached collections live in instance fields.
			injectionBinder.Bind<PlayerDeckProvider>().To<PlayerDeckProviderImpl>().ToSingleton().CrossContext();
			injectionBinder.Bind<PlayerDeckCollectionPersister>().ToSingleton().CrossContext();
			injectionBinder.Bind<PlayerDeckCollectionDeltaPersister>().ToSingleton().CrossContext();
			injectionBinder.Bind<PlayerDeckCollectionSyncPersister>().ToSingleton().CrossContext();

			injectionBinder.Bind<DecksHolder>().To<DecksHolderImpl>().ToSingleton().CrossContext();
			injectionBinder.Bind<DecksDeltaHolder>().To<DecksDeltaHolderImpl>().ToSingleton().CrossContext();
			injectionBinder.Bind<ISyncDecksSanitizer>().To<SyncDecksSanitizer>().ToSingleton().CrossContext();
			
			injectionBinder.Bind<ScheduledEvents.DeckHeroLookupUtility>().To<ScheduledEvents.DeckHeroLookupUtility>().ToSingleton().CrossContext();
		}

		public override void BindCommands(strange.extensions.command.api.ICommandBinder commandBinder)
		{
			commandBinder.Bind<DeckSelectedSignal>().To<SelectDeckCommand>();
			commandBinder.Bind<MarkedUnlockedHeroesSeenSignal>().To<MarkedUnlockedHeroesSeenCommand>();
			commandBinder.Bind<SyncDecksSignal>().To<SyncDecksCommand>();
			commandBinder.Bind<SyncIfDecksChangedSignal>().To<SyncIfDecksChangedCommand>();

			commandBinder.Bind<DeckSelectorDeleteDeckSignal>().To<DeckSelectorDeleteDeckCommand>();
		}
	}
}
