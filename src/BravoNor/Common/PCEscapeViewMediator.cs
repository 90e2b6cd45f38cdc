/*
 * On an escape or back press, concede-game handlers run their own callback and then open the
 * settings menu; all other handlers keep the base behavior.
 */
using BravoNor.SettingsScreen;
using BravoNor.UI;

namespace BravoNor.Common
{
    public class PCEscapeViewMediator : AndroidBackButtonViewMediator
    {
        [Inject]
        public ShowSettingsMenuSignal ShowSettingsMenuSignal { get; set; }

        protected override void HandleBackButtonHandler(AndroidBackButtonHandler bbHandler)
        {
            if (bbHandler.BackButtonBehaviour == BackButtonBehaviour.ConcedeGame)
            {
                // The handler's callback runs before the settings menu is shown.
                bbHandler.OnBackButtonPressed.Invoke();
                ShowSettingsMenuSignal.Dispatch();
            }
            else
            {
                base.HandleBackButtonHandler(bbHandler);
            }
        }
    }
}
