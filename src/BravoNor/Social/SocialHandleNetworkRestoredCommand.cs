/*
 * When the network is restored, closes the social network blocking popup if the service returns
 * one. A null result means there is nothing to close.
 */
using strange.extensions.command.impl;

namespace BravoNor.Social
{
    public class SocialHandleNetworkRestoredCommand : Command
    {
        [Inject]
        public SocialService SocialService { private get; set; }

        public override void Execute()
        {
            ISocialNetworkBlockingPopup popup = SocialService.GetSocialNetworkBlockingPopup();
            if (popup != null)
            {
                popup.Close();
            }
        }
    }
}
