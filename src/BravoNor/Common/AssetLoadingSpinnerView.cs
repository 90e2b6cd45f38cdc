/*
 * Shows or hides a spinner by setting Animator triggers whose names are set on the component. The
 * Animator must sit on the same GameObject.
 */
using strange.extensions.mediation.impl;
using UnityEngine;

namespace BravoNor.Common
{
    [RequireComponent(typeof(Animator))]
    public class AssetLoadingSpinnerView : View
    {
        public string ShowAnimTrigger;
        public string HideAnimTrigger;

        public void Show()
        {
            GetComponent<Animator>().SetTrigger(ShowAnimTrigger);
        }

        public void Hide()
        {
            GetComponent<Animator>().SetTrigger(HideAnimTrigger);
        }
    }
}
