/*
 * Shows the online-required popup only when the social service has no blocking popup registered.
 * The popup's mediator registers its view when it registers, so repeat dispatches while the popup
 * is up do nothing.
 */
using BravoNor.Application;
using BravoNor.Common;

namespace BravoNor.Social
{
    public class ShowOnlineRequiredForSocialFeaturesCommand : HeroesCommand
    {
        [Inject]
        public PrefabListLoadableScreen Screen { private get; set; }

        [Inject]
        public ScreenLoader ScreenLoader { private get; set; }

        [Inject]
        public SocialService SocialService { private get; set; }

        public override void Execute()
        {
            if (SocialService.GetSocialNetworkBlockingPopup() == null)
            {
                Screen.Name = "OnlineRequiredForSocialFeatures";
                Screen.PrefabPaths.Add("Social/Prefabs/OnlineRequiredForSocialFeatures");

                ScreenLoader.OverlayScreenBlocking(Screen);
            }
        }
    }
}
