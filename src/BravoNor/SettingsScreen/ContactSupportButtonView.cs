/*
 * Button view that opens help through TeslaManager directly on press, without the
 * mediator-and-signal route used by the other settings buttons.
 */
using BravoNor.SettingsScreen;
using BravoNor.Application;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace BravoNor.SettingsScreen
{

    public class ContactSupportButtonView : View
    {
        #region Inject

        [Inject]
        public TeslaManager TeslaManager { private get; set; }
        #endregion
        public void HandleButtonPress()
        {
            this.TeslaManager.OpenHelp();
        }
    }
}
