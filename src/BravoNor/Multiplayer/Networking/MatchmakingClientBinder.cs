using strange.extensions.injector.api;

namespace BravoNor.Multiplayer.Networking
{
    /// <summary>
    /// Binds the matchmaking client side: the matchmaking and challenge matchmaking clients, the
    /// selection data they send and the deck validation answers they keep, each as one instance for
    /// every context, and the commands the server's matchmaking replies run as.
    /// </summary>
    public static class MatchmakingClientBinder
    {
        public static void BindDependencies(IInjector injector)
        {
            injector.binder.Bind<IMatchmakingClient>().To<MatchmakingClient>().ToSingleton().CrossContext();
            injector.binder.Bind<IChallengeMatchmakingClient>().To<ChallengeMatchmakingClient>().ToSingleton().CrossContext();
            injector.binder.Bind<SelectionDataDictionaryBuilder>().ToSingleton().CrossContext();
            injector.binder.Bind<PlayerSelectionDataSerializer>().ToSingleton().CrossContext();
            injector.binder.Bind<PvpDataPoster>().ToSingleton().CrossContext();
            injector.binder.Bind<DeckValidationFailCounter>().ToSingleton().CrossContext();
            injector.binder.Bind<DeckValidationServerSyncResponseHolder>().ToSingleton().CrossContext();
            injector.binder.Bind<WaitingForMatchResponseExecutable>().To<WaitingForMatchResponseExecutable>().CrossContext();
            injector.binder.Bind<MatchReadyResponseExecutable>().To<MatchReadyResponseExecutable>().CrossContext();
            injector.binder.Bind<PvpImHereExecutable>().To<PvpImHereExecutable>().CrossContext();
            injector.binder.Bind<MatchFailedExecutable>().To<MatchFailedExecutable>().CrossContext();
            injector.binder.Bind<InvalidDeckExecutable>().To<InvalidDeckExecutable>().CrossContext();
        }
    }
}
