/*
 * A screen fader: Show and Hide only dispatch request signals, while FaderViewMediator runs the
 * timing and calls SetColorAlpha.
 */
namespace BravoNor.UI
{
    using strange.extensions.mediation.impl;
    using strange.extensions.signal.api;
    using strange.extensions.signal.impl;
    using UnityEngine;
    using UnityEngine.UI;

    public class FaderView : View
    {
        public Image FaderImage;
        public Color ShowFaderColor;
        public Color HideFaderColor;

        public float ShowFaderTime;
        public float HideFaderTime;
        public bool StartShown;

        public Signal ShowRequestedSignal = new Signal();
        public Signal BecameFullyShownSignal = new Signal();

        public Signal HideRequestedSignal = new Signal();
        public Signal BecameFullyHiddenSignal = new Signal();

        public void Show()
        {
            this.ShowRequestedSignal.Dispatch();
        }

        public void Hide()
        {
            this.HideRequestedSignal.Dispatch();
        }

        public void SetColorAlpha(float alpha)
        {
            // Eases the linear alpha: an input of 0.25 becomes 3·0.25² − 2·0.25³ = 0.15625, so the
            // color moves slowly near both ends.
            float squareProgress = Mathf.SmoothStep(0, 1, alpha);
            // Alpha 0 gives HideFaderColor and 1 gives ShowFaderColor.
            this.FaderImage.color = Color.Lerp(this.HideFaderColor, this.ShowFaderColor, squareProgress);
        }
    }
}
