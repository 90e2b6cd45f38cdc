/*
 * Forwards a navigation button press as a navigate-to-screen request that carries the view's
 * destination.
 */
using BravoNor.Application;
using strange.extensions.mediation.impl;

namespace BravoNor.Common
{
    public class NavigationButtonViewMediator : Mediator
    {
        [Inject]
        public NavigationButtonView View { private get; set; }

        [Inject]
        public NavigateToScreenSignal NavigateToScreenSignal { private get; set; }

        public override void OnRegister()
        {
            View.PressedSignal.AddListener(HandleButtonPressed);
        }

        public override void OnRemove()
        {
            View.PressedSignal.RemoveListener(HandleButtonPressed);
        }

        private void HandleButtonPressed()
        {
            // Destination is read when the press happens, so changes to the view field take effect
            // on the next press.
            NavigateToScreenSignal.Dispatch(View.Destination);
        }
    }
}
