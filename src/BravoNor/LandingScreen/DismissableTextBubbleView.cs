/*
 * Turns show and dismiss calls into two signals that its mediator handles. VisibleByDefault tells
 * the mediator which state to start in.
 */
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine;

namespace BravoNor.LandingScreen
{
    public class DismissableTextBubbleView : View
    {
        public Signal DismissButtonClickedSignal = new Signal();
        public Signal ShowButtonClickedSignal = new Signal();
        public bool VisibleByDefault;

        public void DoShow()
        {
            ShowButtonClickedSignal.Dispatch();
        }

        public void DoDismiss()
        {
            DismissButtonClickedSignal.Dispatch();
        }
    }
}
