/*
 * View that forwards a concede-button press as a parameterless signal for its mediator to handle.
 */
using BravoNor.SettingsScreen;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace BravoNor.SettingsScreen
{
    public class ConcedeButtonView : View
    {
        public Signal ButtonClickedSignal = new Signal();

        public void HandleButtonPress()
        {
            ButtonClickedSignal.Dispatch();
        }
    }
}
