/*
 * A timed command that calls GoogleSignIn only when the social service already reports Google Play
 * authentication, and otherwise does nothing.
 */
using BravoNor.Application;
using BravoNor.Social;
using strange.extensions.command.impl;

namespace BravoNor.Google
{
    public class AttemptSilentLoginToGoogleCommand : TimedCommand
    {
        public AttemptSilentLoginToGoogleCommand()
        {
        }

        [Inject]
        public SocialService HeroesSocialService { private get; set; }

        protected override void OnExecute()
        {
            if (HeroesSocialService.IsAuthenticatedByGooglePlay())
            {
                HeroesSocialService.GoogleSignIn();
            }
        }
    }
}
