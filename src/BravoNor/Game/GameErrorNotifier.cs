/*
 * Handles a fatal game error. It shows an error dialog with a message looked up for the error and
 * moves the PVP state machine to its error state. When the player dismisses the dialog, the
 * game-failed signal is sent with the error code stored in the model. The game then either ends
 * through the error-end signal or, for initialization errors, returns to a menu screen.
 */
using BravoNor.Common;
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.LandingScreen;
using BravoNor.Multiplayer.Networking;
using BravoNor.PVP;

namespace BravoNor.Game
{
    public class GameErrorNotifier
    {
        public GameErrorNotifier()
        {
        }

        [Inject]
        public GameErrorMessageFactory MessageFactory { private get; set; }

        [Inject]
        public ShowGenericErrorMessageBoxSignal ErrorDialogSignal { private get; set; }

        [Inject]
        public GameFailedSignal GameFailedSignal { private get; set; }

        [Inject]
        public PvpStateMachine PvpStateMachine { private get; set; }

        [Inject]
        public EndGameDueToErrorSignal EndGameSignal { private get; set; }

        [Inject]
        public GameModel GameModel { private get; set; }

        [Inject]
        public PvpModel PvpModel { private get; set; }

        [Inject]
        public ShowLandingScreenSignal ShowLandingScreenSignal { private get; set; }

        [Inject]
        public ScreenLoader ScreenLoader { private get; set; }

        public virtual void NotifyOfFatalError(GameError error)
        {
            GenericErrorMessageBoxParameters messageBoxParameters = new GenericErrorMessageBoxParameters
            {
                MessageText = MessageFactory.GetMessageKey(error),
                OnDialogDismissed = OnDialogDismissed
            };
            ErrorDialogSignal.Dispatch(messageBoxParameters);
            PvpStateMachine.Event(PvpEvent.ErrorOccurred);
        }

        private void OnDialogDismissed()
        {
            // Reads the error from GameModel, not the one passed to NotifyOfFatalError, so the
            // model must hold the error by the time the dialog is dismissed.
            GameFailedSignal.Dispatch(GameModel.GameError.ErrorCode);
            FinishGame();
        }

        private void FinishGame()
        {
            bool isRecoverableError = !IsInitializationError();
            if (isRecoverableError)
            {
                EndGameSignal.Dispatch();
            }
            else
            {
                GoBackToLandingScreen();
            }
        }

        private void GoBackToLandingScreen()
        {
            // Auto-run AI mode goes to the landing screen; every other mode pops back to the
            // PvpModeSelect screen.
            if (PvpModel.Mode == PvpMode.AutoRunAi)
            {
                ShowLandingScreenSignal.Dispatch();
            }
            else
            {
                ScreenLoader.PopToScreen("PvpModeSelect");
            }
        }

        private bool IsInitializationError()
        {
            GameErrorCode errorCode = GameModel.GameError.ErrorCode;
            // Only server exceptions and unsupported content versions count as initialization
            // errors; any other code is treated as recoverable.
            return errorCode == GameErrorCode.SERVER_EXCEPTION || GameErrorCode.UNSUPPORTED_CONTENT_VERSION == errorCode;
        }
    }
}
