/*
 * Registers the deck-building and collection features with the injection framework in three
 * phases. BindInjections maps types to instances, and most shared models are CrossContext
 * singletons that every context sees. BindMediators pairs each view type with the mediator created
 * when that view joins a context. BindCommands makes dispatching a signal run its command. Some
 * signals, such as ShowDeckEditorFtueSignal, LockedItemSignal and PurchaseDeckRecipeSignal, are
 * both injected as cross-context singletons and bound to commands, so the one shared instance a
 * class receives is also the one that triggers the command.
 */
using BravoNor.Application;
using BravoNor.CollectionScreen;
using BravoNor.Crafting;
using BravoNor.DeckEditor;
using BravoNor.DeckEditor.Ftue;
using BravoNor.DeckRecipes;
using BravoNor.DeckSelector;
using BravoNor.Game;
using BravoNor.Multiplayer.Config;
using BravoNor.UI;
using BravoNor.UI.FancyDeckSelector;
using strange.extensions.injector.impl;
using strange.extensions.mediation.api;

namespace BravoNor.Common
{
	public class TeamBuilderBinder : MvcsContextBinder
	{
		public TeamBuilderBinder ()
		{}

		/// <summary>
		/// Returns a new binder on every call; nothing is cached, so two calls give two separate
		/// objects.
		/// </summary>
		public static TeamBuilderBinder GetInstance()
		{
			return new TeamBuilderBinder();
		}

		/// <summary>
		/// Bindings written as Bind&lt;X&gt;().To&lt;X&gt;() without ToSingleton produce a fresh
		/// instance for each injection. ToSingleton().CrossContext() shares one instance across all
		/// contexts.
		/// </summary>
		public override void BindInjections (strange.extensions.injector.api.IInjectionBinder binder)
		{
			// Screens
			binder.Bind<DeckEditorLoadableScreen> ().To<DeckEditorLoadableScreen> ();
			// Screen types are per-injection, so each request gets its own screen object.
			binder.Bind<SelectHeroForNewDeckLoadableScreen> ().To<SelectHeroForNewDeckLoadableScreen> ();

			// Models
			binder.Bind<DeckThemeProvider> ().ToSingleton().CrossContext();
			binder.Bind<AffinityCalculator> ().ToSingleton().CrossContext();
			binder.Bind<AutoDeckBuilder> ().ToSingleton().CrossContext();
			// Consumers ask for the DeckThemeLoaderInterface abstraction and receive the shared
			// UnityDeckThemeLoader, so the implementation can be swapped here without touching
			// them.
			binder.Bind<DeckThemeLoaderInterface> ().To<UnityDeckThemeLoader> ().ToSingleton().CrossContext();
			// This signal is also mapped to ShowDeckEditorFtueCommand in BindCommands; because it
			// is a singleton, any holder that dispatches it runs that command.
			binder.Bind<ShowDeckEditorFtueSignal> ().ToSingleton().CrossContext();
			binder.Bind<DeckEditorController> ().To<DeckEditorController> ();
			binder.Bind<DeckEditorFtueFromScriptController>().To<DeckEditorFtueFromScriptController>();
			binder.Bind<CollectionScreenController>().To<CollectionScreenController>();
			binder.Bind<CardScreenCardCountHolder>().To<CardScreenCardCountHolder>();
			binder.Bind<DeckEditorCardViewHolder>().To<DeckEditorCardViewHolder>();
			// Fully qualified to pick the Core.DeckEditor validator rather than any same-named
			// type from the imported namespaces.
			binder.Bind<BravoNor.Core.DeckEditor.DeckEditorDeckValidator>().ToSingleton().CrossContext();
			binder.Bind<LockedItemSignal> ().ToSingleton().CrossContext();
			binder.Bind<CancelLockedItemSignal> ().ToSingleton().CrossContext();
			//DeckRecipes
			binder.Bind<DeckRecipeProvider>().ToSingleton().CrossContext();
			binder.Bind<RecipeDeckBuilder>().ToSingleton().CrossContext();
			binder.Bind<RecipeDeckAssociator>().ToSingleton().CrossContext();
			binder.Bind<JsonDeckRecipesDataReaderService>().ToSingleton().CrossContext();
			// Recipe configuration comes from FileAssetDeckRecipeConfigProvider; classes that ask
			// for DeckRecipeConfigProvider share that one instance.
			binder.Bind<DeckRecipeConfigProvider>().To<FileAssetDeckRecipeConfigProvider>().ToSingleton().CrossContext();
			//Deck Recipe Purchasing (CraftToGems)
			binder.Bind<CardPurchaseCostCalculator>().To<CraftToGemsConversionCardPurchaseCostCalculator>().ToSingleton().CrossContext();
			binder.Bind<PurchaseDeckRecipeSignal>().ToSingleton().CrossContext();
			// DeckEditor data providers
			binder.Bind<PlayerDeckDeckEditorDataProvider>().To<PlayerDeckDeckEditorDataProvider>();
			binder.Bind<FtueDeckEditorDataProvider>().To<FtueDeckEditorDataProvider>();
			binder.Bind<CollectionScreenDataProvider>().To<CollectionScreenDataProvider>();
			binder.Bind<ExcessCardsDataProvider>().To<ExcessCardsDataProviderImpl>();
			binder.Bind<SellAllCardsSucceededSignal>().ToSingleton().CrossContext();
			//DeckEditor deck Savers
			binder.Bind<FtueDeckEditorDeckSaver>().To<FtueDeckEditorDeckSaver>();
			binder.Bind<DefaultDeckEditorDeckSaver>().To<DefaultDeckEditorDeckSaver>();
			binder.Bind<DeckRecipeProgressGenerator>().ToSingleton().CrossContext();
			binder.Bind<DeckRecipeAcquisitionMethodCalculator>().ToSingleton().CrossContext();
			binder.Bind<DeckRecipeProgressForFtueGenerator>().ToSingleton().CrossContext();
			binder.Bind<BravoNor.Decks.CustomDeckLimitEnforcer>().ToSingleton().CrossContext();
			binder.Bind<FancyDeckWidgetDataFactory>().ToSingleton().CrossContext();
			binder.Bind<DeckSelectorDeckOrderGenerator>().ToSingleton().CrossContext();
			binder.Bind<BravoNor.CollectionScreen.CardTextSearch>().ToSingleton().CrossContext();
		}

		/// <summary>
		/// A mediator is created only when a view of the matching type is added to a context, for
		/// example through UnityGameObjectInstantiator.InstantiatePrefab.
		/// </summary>
		public override void BindMediators (IMediationBinder mediationBinder)
		{
			mediationBinder.Bind<DeckEditorInstantiatingView>().To<DeckEditorInstantiatingViewMediator>();
			mediationBinder.Bind<SelectHeroForNewDeckScreenView>().To<SelectHeroForNewDeckScreenViewMediator>();
			mediationBinder.Bind<FancyDeckSelectorScreenView>().To<FancyDeckSelectorScreenViewMediator>();
			mediationBinder.Bind<InvalidDeckComponent>().To<InvalidDeckComponentMediator>();
			mediationBinder.Bind<CollectionButtonView>().To<CollectionButtonViewMediator>();
			mediationBinder.Bind<DeckRecipeInfoScreenView>().To<DeckRecipeInfoScreenViewMediator>();
			mediationBinder.Bind<FancyDeckSelectionPanelView>().To<FancyDeckSelectionPanelViewMediator>();
			mediationBinder.Bind<DeckRecipeWarningScreenView>().To<DeckRecipeWarningScreenMediator>();
			mediationBinder.Bind<RecycleExtraCardsScreenView>().To<RecycleExtraCardsScreenMediator>();
		}

		/// <summary>
		/// Each command is built and run when its signal is dispatched. Several signal types are
		/// qualified with namespaces to tell apart same-named types in the DeckEditor and Selector
		/// namespaces.
		/// </summary>
		public override void BindCommands (strange.extensions.command.api.ICommandBinder commandBinder)
		{
			commandBinder.Bind<BravoNor.DeckEditor.Selector.ShowDeckSelectorScreenSignal>().To<BravoNor.DeckEditor.Selector.ShowDeckSelectorScreenCommand>();
			commandBinder.Bind<DeckEditor.ShowDeckEditorForActiveDeckSignal> ().To<DeckEditor.ShowDeckEditorForActiveDeckCommand> ();
			commandBinder.Bind<DeckEditor.ShowDeckSelectorForActiveDeckSignal> ().To<DeckEditor.ShowDeckSelectorForActiveDeckCommand> ();
			commandBinder.Bind<DeckEditor.ShowDeckEditorForPlayerDeckSignal> ().To<DeckEditor.ShowDeckEditorForPlayerDeckCommand> ();
			commandBinder.Bind<DeckEditor.ShowDeckEditorSignal> ().To<DeckEditor.ShowDeckEditorCommand> ();
			commandBinder.Bind<ShowSelectHeroForNewDeckScreenSignal> ().To<ShowSelectHeroForNewDeckScreenCommand>();
			commandBinder.Bind<ShowDeckEditorFtueSignal>().To<ShowDeckEditorFtueCommand>();
			commandBinder.Bind<LockedItemSignal>().To<ShowLockedItemToastCommand>();
			commandBinder.Bind<ShowCollectionScreenSignal>().To<ShowCollectionScreenCommand>();
			commandBinder.Bind<ShowRecycleExtraCardsScreenSignal>().To<ShowRecycleExtraCardsScreenCommand>();
			commandBinder.Bind<ShowDeckRecipeInfoScreenSignal>().To<ShowDeckRecipeInfoScreenCommand>();
			commandBinder.Bind<PurchaseDeckRecipeSignal>().To<PurchaseDeckRecipeCommand>();
			// The command name shows the warning screen is conditional; the signal alone does not
			// guarantee it appears.
			commandBinder.Bind<ShowDeckRecipeWarningScreenSignal>().To<ShowDeckRecipeWarningScreenIfNecessaryCommand>();
		}

	}
}
