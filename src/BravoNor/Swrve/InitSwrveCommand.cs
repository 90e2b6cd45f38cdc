/*
 * Starts the component with the current identity, plus a game id and API key read from environment
 * properties. It then gives that component to the client, so the client's later resource fetches
 * go through it.
 */
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.Identity;

namespace BravoNor.Swrve
{
    /// <summary>
    /// Starts the A/B test component for the current identity and hands it to the client. The
    /// campaigns are fetched later, by WaitForSwrveCommand.
    /// </summary>
    public class InitSwrveCommand : TimedCommand
    {
        private const string GAME_ID_PROPERTY_NAME = "SwrveGameId";
        private const string API_KEY_PROPERTY_NAME = "SwrveApiKey";

        [Inject]
        public IHeroesSwrveComponent HeroesSwrveComponent { private get; set; }

        [Inject]
        public IHeroesSwrveClient HeroesSwrveClient { private get; set; }

        [Inject]
        public IdentityProvider IdentityProvider { private get; set; }

        [Inject]
        public GatsClientInterface GatsClient { private get; set; }

        protected override void OnExecute()
        {
            // Skipping Init keeps the user the component was started for. PrepareForIdentityChange
            // clears Initialized, so the next run starts it for the new identity.
            if (!HeroesSwrveComponent.Initialized)
            {
                // When a property is missing, the game id falls back to 0 and the key to an empty
                // string.
                HeroesSwrveComponent.Init(IdentityProvider.GetIdentity(),
                                          GatsClient.GetEnvironmentIntegerProperty(GAME_ID_PROPERTY_NAME, 0),
                                          GatsClient.GetEnvironmentStringProperty(API_KEY_PROPERTY_NAME, string.Empty));
            }
            // This runs on both paths, so the client gets the component even when it was already
            // started.
            HeroesSwrveClient.Initialize(HeroesSwrveComponent);
        }
    }
}
