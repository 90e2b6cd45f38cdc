using strange.extensions.injector.api;

namespace BravoNor.Multiplayer.Networking
{
    /// <summary>
    /// Binds what turns the game server's answers into work: the factory of response executables
    /// and the event notifier, one of each for the context that calls it.
    /// </summary>
    public static class PvpServerCommunicationBinder
    {
        public static void BindDependencies(IInjector injector)
        {
            injector.binder.Bind<HttpResponseCommandFactory>().ToSingleton();
            injector.binder.Bind<EventNotifier>().To<EventNotifierImpl>().ToSingleton();
        }
    }
}
