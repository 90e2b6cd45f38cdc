/*
 * Button view that forwards presses as a signal. The public EnableSharing field is set from
 * outside and is not read in this class.
 */
using BravoNor.SettingsScreen;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace BravoNor.SettingsScreen
{
    public class SetUsageSharingButtonView : View
    {
        public bool EnableSharing;
        public Signal ButtonClickedSignal = new Signal();

        public void HandleButtonPress()
        {
            ButtonClickedSignal.Dispatch();
        }
    }
}
