/*
 * Social button view that exposes its click through a read-only signal property. The signal is
 * created in Awake and connected to the button's onClick only when a button is assigned.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using UnityEngine.UI;
using strange.extensions.signal.impl;

namespace IxlaRia
{
    public class SocialButtonView : View
    {
        [SerializeField]
        public Button SocialButton;

        private Signal SocialButtonClickedSignal;
        /// <summary>
        /// Null until Awake runs, so listeners have to subscribe after Awake.
        /// </summary>
        public Signal OnSocialButtonClickedSignal
        {
            get { return SocialButtonClickedSignal; }
        }

        protected override void Awake()
        {
            SocialButtonClickedSignal = new Signal();
            if (SocialButton != null)
            {
                SocialButton.onClick.AddListener(SocialButtonClickEvent);
            }
        }

        private void SocialButtonClickEvent()
        {
            SocialButtonClickedSignal.Dispatch();
        }

        protected override void OnDestroy()
        {
            SocialButton.onClick.RemoveAllListeners();
            base.OnDestroy();
        }
    }
}
