/*
 * Turns each social button click into a Toggle request on FriendScreenSetVisibilitySignal. The
 * listener is added on register and removed on remove.
 */
using UnityEngine;
using strange.extensions.mediation.impl;

namespace IxlaRia
{
    public class SocialButtonMediator : Mediator
    {
        [Inject]
        public SocialButtonView View { get; set; }

        [Inject]
        public FriendScreenSetVisibilitySignal FriendScreenSetVisibilitySignal { get; set; }

        public override void OnRegister()
        {
            View.OnSocialButtonClickedSignal.AddListener(OnSocialButtonClicked);
        }

        private void OnSocialButtonClicked()
        {
            FriendScreenSetVisibilitySignal.Dispatch(new SocialViewVisibilityParams(SocialViewLayerAction.Toggle));
        }

        public override void OnRemove()
        {
            View.OnSocialButtonClickedSignal.RemoveListener(OnSocialButtonClicked);
        }
    }
}
