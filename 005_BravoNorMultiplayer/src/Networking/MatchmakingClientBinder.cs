using strange.extensions.injector.api;

namespace BravoNor.Multiplayer.Networking
{
    /// <summary>
    /// Binds the matchmaking client side: the challenge matchmaking client, the selection data it
    /// sends and the deck validation answers it keeps, each as one instance for every context.
    /// </summary>
    public static class MatchmakingClientBinder
    {
        public static void BindDependencies(IInjector injector)
        {
            injector.binder.Bind<IChallengeMatchmakingClient>().To<ChallengeMatchmakingClient>().ToSingleton().CrossContext();
            injector.binder.Bind<SelectionDataDictionaryBuilder>().ToSingleton().CrossContext();
            injector.binder.Bind<DeckValidationFailCounter>().ToSingleton().CrossContext();
            injector.binder.Bind<DeckValidationServerSyncResponseHolder>().ToSingleton().CrossContext();
        }
    }
}
