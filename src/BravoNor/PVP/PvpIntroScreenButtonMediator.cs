/*
 * Opens the PvP intro screen, with the intro animation off by default, each time the button view's
 * PressedSignal fires; the listener is attached only between register and remove.
 */
using strange.extensions.mediation.impl;

namespace BravoNor.PVP
{
    public class PvpIntroScreenButtonMediator : Mediator
    {
        [Inject]
        public PvpIntroScreenButton View { private get; set; }

        [Inject]
        public PvpIntroScreenLauncher ScreenLauncher { private get; set; }

        public override void OnRegister()
        {
            View.PressedSignal.AddListener(HandleButtonPressed);
        }

        public override void OnRemove()
        {
            View.PressedSignal.RemoveListener(HandleButtonPressed);
        }

        void HandleButtonPressed()
        {
            ScreenLauncher.ShowPvpIntroScreen();
        }
    }
}
