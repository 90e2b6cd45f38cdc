using BravoNor.Application;
using BravoNor.Multiplayer.Config;
using BravoNor.NetworkRequest;
using strange.extensions.command.api;
using strange.extensions.injector.api;

namespace BravoNor.Game
{
    /// <summary>
    /// This command configures the urls we need to make network requests to our multiplayer server.
    /// </summary>
    public class BindMultiplayerConfigUrlsCommand : TimedCommand
    {
        [Inject]
        public ServerEnvironment ServerEnvironment { private get; set; }

        protected override void OnExecute()
        {
            string serverBaseUrl = ServerEnvironment.GetBaseMultiplayerUrl();

            MultiplayerUrlFactory multiplayerUrlFactory = new MultiplayerUrlFactory();
            multiplayerUrlFactory.SetUrl(serverBaseUrl);
            // Bound cross-context as a singleton, so other contexts resolve this same configured
            // factory instance.
            injectionBinder.Bind<MultiplayerUrlFactory>().ToValue(multiplayerUrlFactory).CrossContext().ToSingleton();
        }
    }
}
