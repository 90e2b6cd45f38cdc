/*
 * Starts the social layer in a fixed order. It initialises the service, updates custom presence
 * metadata, and registers the game's presence states. Only then does it set the player's own
 * status to Busy, one of the states just registered.
 */
namespace BravoNor.Social
{
    public class InitiateSocialComponentsCommand : BravoNor.Application.TimedCommand
    {
        [Inject]
        public SocialService SocialService { private get; set; }

        [Inject]
        public HeroesPresence HeroesPresence { private get; set; }

        [Inject]
        public HeroesCustomPresenceMetadataService HeroesCustomPresenceMetadataService { private get; set; }
        
        protected override void OnExecute()
        {
            SocialService.InitiateSocialComponents();
            HeroesCustomPresenceMetadataService.UpdateCustomMetadata();
            HeroesPresence.CreateHeroesPresenceMeanings();
            SocialService.SetPresenceStatus(HeroesPresenceKey.Busy.ToString());
        }

    }
}
