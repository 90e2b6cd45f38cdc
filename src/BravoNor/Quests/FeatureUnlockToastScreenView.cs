/*
 * Feature unlock toast view that exposes its message, image and title widgets and relays continue
 * button clicks through OnContinueButtonClickedSignal for the mediator to handle.
 */
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace BravoNor.Quests
{
    public class FeatureUnlockToastScreenView : View
    {
        public readonly Signal OnContinueButtonClickedSignal = new Signal();
        public TextMeshProUGUI MessageText;
        public Image ToastImage;
        public TextMeshProUGUI TitleText;

        public void OnContinueButtonClicked()
        {
            OnContinueButtonClickedSignal.Dispatch();
        }
    }
}
