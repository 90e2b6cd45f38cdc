/*
 * When the network is lost, dispatches OnlineRequiredForSocialFeaturesSignal, but only if social
 * screen views are open. Otherwise the command does nothing.
 */
using strange.extensions.command.impl;

namespace BravoNor.Social
{
    public class SocialHandleNetworkLostCommand : Command
    {
        [Inject]
        public OnlineRequiredForSocialFeaturesSignal OnlineRequiredForSocialFeaturesSignal { private get; set; }

        [Inject]
        public SocialService SocialService { private get; set; }

        public override void Execute()
        {
            if (SocialService.AreSocialScreenViewsOpen())
            {
                OnlineRequiredForSocialFeaturesSignal.Dispatch();
            }
        }
    }
}
