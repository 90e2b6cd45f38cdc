/*
 * Not-connected screen that turns Try Again clicks into OnTryAgainButtonClickedSignal and holds
 * the gate response that its mediator re-dispatches.
 */
using UnityEngine;
using strange.extensions.signal.impl;
using UnityEngine.UI;
using IxlaRia;

namespace IxlaRia
{
    public class NotConnectedView : ScreenView
    {
        [SerializeField]
        public Button TryAgainButton;

        public Signal OnTryAgainButtonClickedSignal;

        public SocialNetworkConnectionGateResponse Response { get; set; }

        protected override void Awake()
        {
            base.Awake();
            // The signal is created here, before the button is bound to it, and stays null until
            // Awake runs.
            OnTryAgainButtonClickedSignal = new Signal();

            ViewUtils.BindSignalToButton(TryAgainButton, OnTryAgainButtonClickedSignal);
        }

        protected override void OnDestroy()
        {
            TryAgainButton.onClick.RemoveAllListeners();
            base.OnDestroy();
        }
    }
}
