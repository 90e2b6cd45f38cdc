/*
 * Registers the inventory feature with the Strange IoC container: BindInjections maps services,
 * persisters, providers and signals as cross-context singletons, and BindCommands attaches a
 * command to each signal so that a Dispatch runs that command. Classes in this feature, such as
 * the new-user command and the debug entry builder, receive these singletons through [Inject]
 * properties and depend on these bindings to do so.
 */
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.Core.Data;
using BravoNor.Engine.Data;
using BravoNor.Identity;
using BravoNor.LocalDataStore;
using BravoNor.Utilities;
using strange.extensions.command.api;
using strange.extensions.context.api;
using strange.extensions.injector.api;

namespace BravoNor.Inventory
{
    public class InventoryBinder : MvcsContextBinder
    {
        /// <summary>
        /// Returns a new binder on every call; no instance is cached.
        /// </summary>
        public static InventoryBinder GetInstance()
        {
            return new InventoryBinder();
        }

        /// <summary>
        /// Bind&lt;Abstraction&gt;().To&lt;Impl&gt;() makes the named type resolve to the
        /// implementation, while Bind&lt;T&gt;() alone binds the type to itself. ToSingleton shares
        /// one instance per injector, and CrossContext exposes it to other contexts, so every
        /// consumer sees the same inventory state.
        /// </summary>
        public override void BindInjections(IInjectionBinder injectionBinder)
        {
            // PlayerInventoryHolder is the store the debug builder reads through
            // GetLocalPlayerInventory; as a cross-context singleton it gives every context the
            // same inventory.
            injectionBinder.Bind<PlayerInventoryHolder>().To<PlayerInventoryHolderImpl>().ToSingleton().CrossContext();
            injectionBinder.Bind<PlayerInventoryDeltaHolder>().To<PlayerInventoryDeltaHolderImpl>().ToSingleton()
                           .CrossContext();
            injectionBinder.Bind<PlayerInventoryService>().To<RemotePlayerInventoryService>().ToSingleton()
                           .CrossContext();
            injectionBinder.Bind<PlayerCardsInfoProvider>().To<InventoryBasedPlayerCardsInfoProvider>().ToSingleton()
                           .CrossContext();
            injectionBinder.Bind<CurrenciesConfigurationDataService>().To<JsonCurrenciesConfigurationDataService>()
                           .ToSingleton().CrossContext();
            // JsonCurrenciesConfigurationDataReaderService is bound to itself with no interface,
            // so consumers inject the concrete class directly.
            injectionBinder.Bind<JsonCurrenciesConfigurationDataReaderService>().ToSingleton().CrossContext();

            injectionBinder.Bind<CardSetCollectedCounterPlaceholderReplacer>().ToSingleton()
                           .CrossContext();

            // The three persisters and the DTO translator are concrete singletons, so one shared
            // instance of each serves all contexts.
            injectionBinder.Bind<LocalPlayerInventoryPersister>().ToSingleton().CrossContext();
            injectionBinder.Bind<LocalPlayerInventoryDeltaPersister>().ToSingleton().CrossContext();
            injectionBinder.Bind<LocalPlayerInventorySyncPersister>().ToSingleton().CrossContext();
            injectionBinder.Bind<PlayerInventoryDtoTranslator>().ToSingleton().CrossContext();

            // Signals are cross-context singletons, so a dispatch from any context reaches the one
            // instance that BindCommands wires to its command.
            injectionBinder.Bind<AddEventPointsToLocalPlayerInventorySignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<AddCardsToLocalPlayerInventorySignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<AddCardsToLocalPlayerInventoryWithoutSettingDeltaSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<AddHeroesToLocalPlayerInventorySignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<AddCurrencyToInventorySignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<AddUnverifiedSparksToLocalPlayerInventorySignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<AddUnverifiedGemsToLocalPlayerInventorySignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<PlayerInventoryModifiedSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<UnopenedPackCountChangedSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<AnimateGemIncreaseSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<AddUnownedInitialCardsForHeroSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<PlayerInventorySyncCompletedSignal>().ToSingleton().CrossContext();

            // The NewCardData types, which the new-user command and the debug actions use to read
            // and clear new-card markers, are shared across contexts like the rest.
            injectionBinder.Bind<NewCardDataLocationProvider>().To<NewCardDataLocationProviderImpl>().ToSingleton().CrossContext();
            injectionBinder.Bind<NewCardDataProvider>().To<NewCardDataProviderImpl>().ToSingleton().CrossContext();
            injectionBinder.Bind<NewCardDataForDeckProvider>().To<NewCardDataForDeckProviderImpl>().ToSingleton().CrossContext();
            injectionBinder.Bind<NewCardDataForRecipeProvider>().To<NewCardDataForRecipeProviderImpl>().ToSingleton().CrossContext();
            injectionBinder.Bind<NewCardDataForContextCalculator>().ToSingleton().CrossContext();
            injectionBinder.Bind<NewCardDataChangedInLocationSignal>().ToSingleton().CrossContext();
        }

        /// <summary>
        /// Each binding pairs a signal with the command run when it is dispatched, so the
        /// AddHeroesToLocalPlayerInventorySignal dispatched by InitializeNewUserInventoryCommand
        /// ends up in AddHeroesToLocalPlayerInventoryCommand.
        /// </summary>
        public override void BindCommands(ICommandBinder commandBinder)
        {
            commandBinder.Bind<AddEventPointsToLocalPlayerInventorySignal>()
                         .To<AddEventPointsToLocalPlayerInventoryCommand>();
            commandBinder.Bind<AddCardsToLocalPlayerInventorySignal>()
                         .To<AddCardsToLocalPlayerInventoryCommand>();
            commandBinder.Bind<AddCardsToLocalPlayerInventoryWithoutSettingDeltaSignal>()
                         .To<AddCardsToLocalPlayerInventoryWithoutSettingDeltaCommand>();
            commandBinder.Bind<AddHeroesToLocalPlayerInventorySignal>()
                         .To<AddHeroesToLocalPlayerInventoryCommand>();
            commandBinder.Bind<AddCurrencyToInventorySignal>()
                         .To<AddCurrencyToInventoryCommand>();
            commandBinder.Bind<AddUnverifiedGemsToLocalPlayerInventorySignal>()
                         .To<AddUnverifiedGemsToLocalPlayerInventoryCommand>();
            commandBinder.Bind<AddUnverifiedSparksToLocalPlayerInventorySignal>()
                         .To<AddUnverifiedSparksToLocalPlayerInventoryCommand>();
            commandBinder.Bind<AddUnownedInitialCardsForHeroSignal>()
                         .To<AddUnownedInitialCardsForHeroCommand>();
            commandBinder.Bind<MarkCardsInUnopenedBoosterPacksAsNewSignal>()
                         .To<MarkCardsInUnopenedBoosterPacksAsNewCommand>();
            // Completion of an inventory sync triggers ClearExpectedDailyBattleRewardsCommand
            // rather than an inventory-editing command.
            commandBinder.Bind<PlayerInventorySyncCompletedSignal>()
                         .To<ClearExpectedDailyBattleRewardsCommand>();
        }
    }
}
