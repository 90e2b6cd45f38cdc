/*
 * Registers identity, user-persistence and server-sync objects with the injection binder, and maps
 * signals to the commands they trigger. BindInjections makes nearly every binding a singleton.
 * Bindings marked CrossContext are shared, so every context that injects them gets the same
 * instance. BindCommands attaches command chains to signals; where several To calls follow one
 * Bind, the commands are executed in the order listed, such as hiding the network spinner before
 * showing an offline message. GetInstance builds a fresh binder on every call.
 */
using BravoNor.Application;
using BravoNor.Inventory;
using BravoNor.Multiplayer.Identity;
using BravoNor.NetworkRequest;
using BravoNor.PVP;
using BravoNor.Social;
using BravoNor.Supersonic;
using strange.extensions.command.api;
using strange.extensions.injector.api;
using IdentityFinderService = BravoNor.Identity.IdentityFinderService;

namespace BravoNor.Identity
{
    public class IdentityBinder : MvcsContextBinder
    {
        public IdentityBinder() { }

        /// <summary>
        /// Nothing is cached here, so two calls return two separate binder objects.
        /// </summary>
        public static IdentityBinder GetInstance()
        {
            return new IdentityBinder();
        }

        public override void BindInjections(IInjectionBinder injectionBinder)
        {
            // The second Bind adds AuthTokenProvider as another key on the same binding. Both keys
            // therefore resolve to one NimbleIdentityFinderService singleton, and state set
            // through one is seen through the other.
            injectionBinder.Bind<IdentityFinderService>()
                .Bind<AuthTokenProvider>().To<NimbleIdentityFinderService>().ToSingleton()
                    .CrossContext();

            // Unlike most bindings in this method, this one and the NimbleNexus wrapper below are
            // not marked CrossContext.
            injectionBinder.Bind<ValidAuthTokenChecker>().To<NexusReadyChecker>().ToSingleton();

            // IdentityProvider is bound to itself and also under AuthedIdentityProvider, so both
            // keys yield the same singleton.
            injectionBinder.Bind<IdentityProvider>()
                .Bind<AuthedIdentityProvider>().To<IdentityProvider>().ToSingleton().CrossContext();

            injectionBinder.Bind<PlayerDataStoreLocator>().To<PlayerDataStoreLocator>().ToSingleton().CrossContext();
            injectionBinder.Bind<UserService>().To<LocalUserService>().ToSingleton().CrossContext();
            injectionBinder.Bind<UserPersister>().To<UserPersister>().ToSingleton().CrossContext();
            injectionBinder.Bind<UserSyncPersister>().To<UserSyncPersister>().ToSingleton().CrossContext();
            injectionBinder.Bind<UserDeltaPersister>().To<UserDeltaPersister>().ToSingleton().CrossContext();
            injectionBinder.Bind<UserDeltaHolder>().To<UserDeltaHolder>().ToSingleton().CrossContext();
            // With no To call, the type is bound to itself as a shared singleton.
            injectionBinder.Bind<UserMigrationUtil>().ToSingleton().CrossContext();
            injectionBinder.Bind<NimbleNexus>().To<NimbleNexusWrapper>().ToSingleton();

            // The sync coordinator, the sync set and the periodic syncer are all cross-context
            // singletons, so every context that injects them shares the same instances.
            injectionBinder.Bind<BravoNor.Engine.Utilities.ISyncCoordinator>().To<ServerSyncCoordinator>().ToSingleton().CrossContext();
            injectionBinder.Bind<ServerSyncSet>().To<ServerSyncSet>().ToSingleton().CrossContext();
            injectionBinder.Bind<PeriodicServerDataSyncer>().To<PeriodicServerDataSyncer>().ToSingleton().CrossContext();

            //Sync Signals
            injectionBinder.Bind<OnlineRequiredForServerSyncSignal>().To<OnlineRequiredForServerSyncSignal>().ToSingleton().CrossContext();
            // Signals are singletons so that a dispatch from any class that injects one reaches
            // the same instance that BindCommands attaches commands to.
            injectionBinder.Bind<SyncUserSignal>().To<SyncUserSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<SyncPlayerInventorySignal>().To<SyncPlayerInventorySignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<SyncPvPSignal>().To<SyncPvPSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<SyncDecksSignal>().To<SyncDecksSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<SyncPurchaseHistorySignal>().To<SyncPurchaseHistorySignal>().ToSingleton().CrossContext();

            // Identity Reconciliation Signals
            injectionBinder.Bind<OnLookUpDataForIdentityReconciliationCompletedSignal>().To<OnLookUpDataForIdentityReconciliationCompletedSignal>().ToSingleton().CrossContext();

            // These three are singletons kept local to this context, with no CrossContext.
            injectionBinder.Bind<ProgressiveRegistrationRecorder>().ToSingleton();
            injectionBinder.Bind<NimbleNexusStatusUpdatedSignal>().ToSingleton();
            injectionBinder.Bind<NimbleNexusStatusBroadcaster>().ToSingleton();
        }

        /// <summary>
        /// Each Bind maps a signal type to one or more commands, which are created and run when
        /// that signal is dispatched.
        /// </summary>
        public override void BindCommands(ICommandBinder commandBinder)
        {
            commandBinder.Bind<SyncPlayerInventorySignal>().To<BravoNor.Inventory.SyncPlayerInventoryCommand>();
            commandBinder.Bind<SyncPvPSignal>().To<BravoNor.PVP.SyncPvpDataCommand>();
            commandBinder.Bind<SyncUserSignal>().To<SyncUserCommand>();

            // Sync error popups
            commandBinder.Bind<ShowOnlineRequiredForServerSyncMessageSignal>()
               .To<HideNetworkRequestSpinnerCommand>()
                   .To<ShowOnlineRequiredForServerSyncMessageCommand>();
            // Like the sync popup above, each of these three offline signals runs
            // HideNetworkRequestSpinnerCommand before its matching message command.
            commandBinder.Bind<OnlineRequiredForIdentitySignal>()
                .To<HideNetworkRequestSpinnerCommand>()
                    .To<ShowOnlineRequiredForIdentityCommand>();
            commandBinder.Bind<OnlineRequiredForIdentityReconciliationSignal>()
                .To<HideNetworkRequestSpinnerCommand>()
                    .To<ShowOnlineRequiredForIdentityReconciliationCommand>();
            commandBinder.Bind<OnlineRequiredForSocialFeaturesSignal>()
               .To<HideNetworkRequestSpinnerCommand>()
                   .To<ShowOnlineRequiredForSocialFeaturesCommand>();

            commandBinder.Bind<TryFindIdentitySignal>().To<TryFindIdentityCommand>();
            // An identity change runs IdentityChangedCommand and then TeardownSupersonicCommand.
            commandBinder.Bind<IdentityChangedSignal>().To<IdentityChangedCommand>().To<TeardownSupersonicCommand>();
            // InitializeNewPlayerInventoryCommand dispatches NewUserSignal when the local card
            // inventory is empty. That dispatch leads here, where the new user's inventory is
            // initialised first and then InitializePveEloCommand runs.
            commandBinder.Bind<NewUserSignal>().To<InitializeNewUserInventoryCommand>().To<InitializePveEloCommand>();
            commandBinder.Bind<LookUpDataForIdentityReconciliationSignal>().To<LookUpDataForIdentityReconciliationCommand>();
        }
    }
}
