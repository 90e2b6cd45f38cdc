/*
 * View whose ShowPvpIntroScreen only dispatches PressedSignal; its mediator turns that into
 * opening the intro screen.
 */
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace BravoNor.PVP
{
    public class PvpIntroScreenButton : View
    {
       public readonly Signal PressedSignal = new Signal();

        public void ShowPvpIntroScreen()
        {
            PressedSignal.Dispatch();
        }
    }
}
