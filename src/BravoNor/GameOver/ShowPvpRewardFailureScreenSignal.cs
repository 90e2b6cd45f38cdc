/*
 * Shows a generic error dialog with the PvP rewards error key. When the dialog is dismissed, it
 * tells the game-over flow coordinator that the failure screen has finished.
 */
using BravoNor.Application;
using BravoNor.Common;
using strange.extensions.signal.impl;

namespace BravoNor.GameOver
{
    public class ShowPvpRewardFailureScreenSignal : Signal
    {
    }

    public class ShowPvpRewardFailureScreenCommand : HeroesCommand
    {
        public const string ERROR_MESSAGE_LOC_KEY = "PVP_REWARDS_ERROR_MESSAGE";

        [Inject] public ShowGenericErrorMessageBoxSignal ShowDialogSignal { private get; set; }
        [Inject] public GameOverFlowCoordinator GameOverFlowCoordinator { private get; set; }

        public override void Execute()
        {
            // Retain keeps the command alive past Execute until the dialog is dismissed; the
            // matching Release is in OnDialogDismissed.
            Retain();
            ShowDialog();
        }

        private void ShowDialog()
        {
            var dialogParams = new GenericErrorMessageBoxParameters
            {
                OnDialogDismissed = OnDialogDismissed,
                MessageText = ERROR_MESSAGE_LOC_KEY
            };
            ShowDialogSignal.Dispatch(dialogParams);
        }

        private void OnDialogDismissed()
        {
            GameOverFlowCoordinator.HandlePvpRewardFailureScreenFinished();
            // Release comes after the coordinator call, so the command stays retained until the
            // notice has been delivered.
            Release();
        }
    }
}
