/*
 * Connects the account-info button to the social service. A press opens the identity settings
 * screen, and the listener is added on register and removed on remove so the mediator stops
 * reacting once its view is torn down.
 */
using BravoNor.SettingsScreen;
using BravoNor.Social;
using BravoNor.Utilities;
using strange.extensions.mediation.impl;

namespace BravoNor.SettingsScreen
{
    public class AccountInfoButtonMediator : Mediator
    {

        [Inject]
        public AccountInfoButtonView View { private get; set; }

        [Inject]
        public SocialService SocialService { private get; set; }
        public override void OnRegister()
        {
            View.OnButtonPressedSignal.AddListener(OnButtonPressCallback);
        }

        public override void OnRemove()
        {
            View.OnButtonPressedSignal.RemoveListener(OnButtonPressCallback);

        }

        public void OnButtonPressCallback()
        {
            SocialService.ShowIdentitySettingsScreen(false);
        }
    }
}
