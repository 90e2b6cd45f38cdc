/*
 * Closes the PvP intro screen when its view reports the close button, by popping the screen named
 * "PvpIntro" from the ScreenLoader; the listener is attached on register and detached on remove.
 */
using BravoNor.Common;
using BravoNor.Game;
using strange.extensions.mediation.impl;

namespace BravoNor.PVP
{
    public class PvpIntroScreenMediator : Mediator
    {
        [Inject]
        public PvpIntroScreenView View { private get; set; }
        [Inject]
        public ScreenLoader Loader { private get; set; }

        public override void OnRegister()
        {
            base.OnRegister();
            View.OnCloseButtonPressedSignal.AddListener(OnCloseButtonPressed);
        }

        public override void OnRemove()
        {
            base.OnRemove();
            View.OnCloseButtonPressedSignal.RemoveListener(OnCloseButtonPressed);
        }

        private void OnCloseButtonPressed()
        {
            Loader.PopScreenByName("PvpIntro");
        }
    }
}
