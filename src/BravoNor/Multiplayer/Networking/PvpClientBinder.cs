/*
 * Registers the multiplayer client's bindings on an injector. BindDependencies binds the
 * matchmaking clients, the deck validation holders and the pieces that post, poll and send a
 * match's data as singletons, and binds the executables that server replies run as. BindServices
 * maps each game service interface to its remote implementation after LocalServiceBinder has added
 * its own bindings. None of these bindings is marked CrossContext, unlike those in
 * MatchmakingClientBinder, so they stay within the injector's own context.
 */
using BravoNor.Core.Services;
using BravoNor.Core.Utilities;
using strange.extensions.injector.api;

namespace BravoNor.Multiplayer.Networking
{
    /// <summary>
    /// Binds the multiplayer client: matchmaking, the commands the server's replies run as, and
    /// the pieces that send and poll a match's data.
    /// </summary>
    public static class PvpClientBinder
    {
        public static void BindDependencies(IInjector injector)
        {
            IInjectionBinder binder = injector.binder;
            // ToSingleton gives every injection in this context the same client, so matchmaking
            // state held by the client is shared by all who inject it.
            binder.Bind<IMatchmakingClient>().To<MatchmakingClient>().ToSingleton();
            binder.Bind<IChallengeMatchmakingClient>().To<ChallengeMatchmakingClient>().ToSingleton();
            binder.Bind<HttpResponseCommandFactory>().ToSingleton();
            binder.Bind<DeckValidationFailCounter>().ToSingleton();
            binder.Bind<DeckValidationServerSyncResponseHolder>().ToSingleton();
            binder.Bind<SelectionDataDictionaryBuilder>().ToSingleton();
            binder.Bind<PlayerSelectionDataSerializer>().ToSingleton();
            binder.Bind<PvpDataPoster>().ToSingleton();
            binder.Bind<PvpMessagePoller>().ToSingleton();
            // Code asking for a PvPGameConnector gets the HTTP connector, which posts each message
            // with its type under "ty" and its bytes in base 64.
            binder.Bind<PvPGameConnector>().To<HttpPvPGameConnector>().ToSingleton();

            // The executables have no ToSingleton, so each resolution makes a fresh instance; the
            // Data property of one reply is never seen by another.
            binder.Bind<WaitingForMatchResponseExecutable>().To<WaitingForMatchResponseExecutable>();
            binder.Bind<MatchReadyResponseExecutable>().To<MatchReadyResponseExecutable>();
            binder.Bind<PvpImHereExecutable>().To<PvpImHereExecutable>();
            binder.Bind<MatchFailedExecutable>().To<MatchFailedExecutable>();
            binder.Bind<InvalidDeckExecutable>().To<InvalidDeckExecutable>();
            binder.Bind<PvpInitResponseExecutable>().To<PvpInitResponseExecutable>();
            binder.Bind<PvpPlayResponseExecutable>().To<PvpPlayResponseExecutable>();
            binder.Bind<PvpMessagesExecutable>().To<PvpMessagesExecutable>();
            binder.Bind<PvpPlayExecutable>().To<PvpPlayExecutable>();
            binder.Bind<PossibleCheaterExecutable>().To<PossibleCheaterExecutable>();
            binder.Bind<OpponentInvalidGamestateExecutable>().To<OpponentInvalidGamestateExecutable>();
        }

        /// <summary>
        /// The match's services: each of the player's own plays goes through its remote service,
        /// which plays it with the local service of its type (bound under the local name, as the
        /// opponent's plays are) and sends it to the opponent.
        /// </summary>
        public static void BindServices(IInjector injector)
        {
            IInjectionBinder binder = injector.binder;
            // The local services are bound first, because each remote service plays its move
            // through the local service of its type.
            LocalServiceBinder.AddBindings(injector);
            // Each remote service is a singleton, so the whole match uses one instance per service
            // type.
            binder.Bind<StartGameService>().To<RemoteStartGameService>().ToSingleton();
            binder.Bind<PlayCardService>().To<RemotePlayCardService>().ToSingleton();
            binder.Bind<EndTurnService>().To<RemoteEndTurnService>().ToSingleton();
            binder.Bind<SelectTargetService>().To<RemoteSelectTargetService>().ToSingleton();
            binder.Bind<EndSuperblockService>().To<RemoteEndSuperblockService>().ToSingleton();
            binder.Bind<PlaySuperblockCardService>().To<RemotePlaySuperblockCardService>().ToSingleton();
            binder.Bind<MulliganService>().To<RemoteMulliganService>().ToSingleton();
            binder.Bind<EndMulliganService>().To<RemoteEndMulliganService>().ToSingleton();
            binder.Bind<ConcedeService>().To<RemoteConcedeService>().ToSingleton();
            binder.Bind<ForceEndTurnService>().To<RemoteForceEndTurnService>().ToSingleton();
            binder.Bind<HorribleFailureService>().To<RemoteHorribleFailureService>().ToSingleton();
        }
    }
}
