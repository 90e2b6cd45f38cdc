/*
 * A dialog view with Yes and No signals bound to its buttons in Awake. The close signal and
 * CloseImmediately that the mediator uses come from the ScreenView base.
 */
using IxlaRia;
using strange.extensions.signal.impl;
using UnityEngine.UI;

namespace BravoNor.Social
{
    public class ConfirmMinimizeAppView : ScreenView
    {
        public Button YesButton;
        public Button NoButton;

        public Signal OnYesPressedSignal = new Signal();
        public Signal OnNoPressedSignal = new Signal();

        protected override void Awake()
        {
            base.Awake();

            // Binding in Awake ties each button click to its signal for the life of the view.
            global::ViewUtils.BindSignalToButton(YesButton, OnYesPressedSignal);
            global::ViewUtils.BindSignalToButton(NoButton, OnNoPressedSignal);
        }
    }
}
