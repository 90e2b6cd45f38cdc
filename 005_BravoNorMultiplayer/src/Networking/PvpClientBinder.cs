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
            binder.Bind<IMatchmakingClient>().To<MatchmakingClient>().ToSingleton();
            binder.Bind<IChallengeMatchmakingClient>().To<ChallengeMatchmakingClient>().ToSingleton();
            binder.Bind<HttpResponseCommandFactory>().ToSingleton();
            binder.Bind<DeckValidationFailCounter>().ToSingleton();
            binder.Bind<DeckValidationServerSyncResponseHolder>().ToSingleton();
            binder.Bind<SelectionDataDictionaryBuilder>().ToSingleton();
            binder.Bind<PlayerSelectionDataSerializer>().ToSingleton();
            binder.Bind<PvpDataPoster>().ToSingleton();
            binder.Bind<PvpMessagePoller>().ToSingleton();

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
    }
}
