/*
 * Declares a minimal ad screen: a view whose close button raises a signal, and a mediator that
 * pops the screen and then dispatches FakeAdScreenClosedSignal.
 */
using BravoNor.Common;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace BravoNor.Supersonic
{
    public class FakeAdScreenClosedSignal : Signal { }

    public class FakeAdScreenView : View
    {
        public readonly Signal CloseButtonPressedSignal = new Signal();

        public void OnCloseButtonPressed()
        {
            CloseButtonPressedSignal.Dispatch();
        }
    }

    public class FakeAdScreenMediator : Mediator
    {
        [Inject] public FakeAdScreenView View { private get; set; }
        [Inject] public ScreenLoader ScreenLoader { private get; set; }
        [Inject] public FakeAdScreenClosedSignal FakeAdScreenClosedSignal { private get; set; }

        public override void OnRegister()
        {
            base.OnRegister();
            View.CloseButtonPressedSignal.AddListener(OnClosePressed);
        }

        public override void OnRemove()
        {
            base.OnRemove();
            View.CloseButtonPressedSignal.RemoveListener(OnClosePressed);
        }

        /// <summary>
        /// The screen is popped before the signal is dispatched, so listeners run after it has left
        /// the screen stack. PopScreen takes no name here, unlike the ad overview screen's named
        /// pop.
        /// </summary>
        private void OnClosePressed()
        {
            ScreenLoader.PopScreen();
            FakeAdScreenClosedSignal.Dispatch();
        }
    }
}
