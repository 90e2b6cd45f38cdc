/*
 * Connects the online-required popup to the social service. While the mediator is registered, its
 * view is the service's blocking popup, which stops the show command from stacking another one.
 * The button closes the popup and all social screens, then broadcasts that the authenticators were
 * closed because the connection was lost.
 */
using strange.extensions.mediation.impl;

namespace BravoNor.Social
{
    public class OnlineRequiredForSocialFeaturesMediator : Mediator
    {
        [Inject]
        public OnlineRequiredForSocialFeaturesView View { private get; set; }

        [Inject]
        public SocialService SocialService { private get; set; }

        [Inject]
        public SocialLoginStatusChangedSignal SocialLoginStatusChangedSignal { private get; set; }

        public override void OnRegister()
        {
            View.ButtonClickedSignal.AddListener(HandleButtonClick);

            SocialService.SetSocialNetworkBlockingPopup(View);
        }

        public override void OnRemove()
        {
            SocialService.SetSocialNetworkBlockingPopup(null);

            View.ButtonClickedSignal.RemoveListener(HandleButtonClick);
        }

        private void HandleButtonClick()
        {
            View.Close();
            SocialService.CloseAllSocialScreenViews();

            SocialLoginStatusChangedSignal.Dispatch(SocialLoginStatus.ConnectionLostAuthenticatorsClosed);
        }
    }
}
