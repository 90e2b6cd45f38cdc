/*
 * Upsell view: CloseScreen raises OnCloseButtonPressedSignal, which the mediator turns into
 * closing the overlay.
 */
using BravoNor.Common;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using BravoNor.UI;

namespace BravoNor.PC
{
    public class EaLinkUpsellScreenView : View
    {
        public Signal OnCloseButtonPressedSignal = new Signal();

        public EaLinkUpsellScreenView()
        {
        }

        public void CloseScreen()
        {
            OnCloseButtonPressedSignal.Dispatch();
        }
    }
}
