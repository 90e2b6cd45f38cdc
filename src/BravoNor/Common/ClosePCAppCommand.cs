/*
 * Asks the player to confirm quitting by dispatching a yes/no message box. Yes calls
 * Application.Quit, which the Unity editor ignores, and No takes no action here.
 */
using BravoNor.Application;
using UnityEngine;

namespace BravoNor.Common
{
    public class ClosePCAppCommand : HeroesCommand
    {
        [Inject]
        public ShowGenericYesNoMessageBoxSignal ShowGenericYesNoMessageBoxSignal { get; set; }

        public override void Execute()
        {
            // Execute only dispatches the request; the quit happens later, if at all, from the Yes
            // callback.
            var messageParams = new GenericYesNoMessageBoxParameters
            {
                MessageText = "EXIT_CONFIRM_MESSAGE",
                YesButtonText = "BUTTON_TEXT_YES",
                NoButtonText = "BUTTON_TEXT_NO",
                OnYesButtonTapped = OnAcceptQuit,
                OnNoButtonTapped = OnDeclineQuit,
                MessageBoxName = "WantToExitConfirmScreen"
            };
            ShowGenericYesNoMessageBoxSignal.Dispatch(messageParams);
        }

        private void OnAcceptQuit()
        {
            UnityEngine.Application.Quit();
        }

        private void OnDeclineQuit()
        {
        }
    }
}
