/*
 * Turns PvP game-state callbacks into app signals and error handling. Initialization, state
 * updates, opponent-invalid states and duplicate plays each dispatch their own signal, while
 * predicted plays first go through the prediction history processor. Init errors are logged,
 * dispatch the init-failure signal and report the server error state. Send-play and poll errors
 * are logged, report the server error and go through HandleFatalError, which sets the model's
 * error state and notifies the fatal-error notifier only while the game is neither over nor
 * disposing. Service failures become a SERVICE_FAILURE fatal error with no server-error report.
 */
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Dtos;
using BravoNor.Game;
using BravoNor.Multiplayer.Networking;

namespace BravoNor.PVP
{
    public class UnityGameStateUpdateHandler : GameStateUpdateHandler
    {
        [Inject]
        public ChannelLogger Logger { private get; set; }

        [Inject]
        public PvpGameInitSuccessSignal PvpGameInitSuccessSignal { private get; set; }

        [Inject]
        public GameStateUpdatedSignal GameStateUpdatedSignal { private get; set; }

        [Inject]
        public PvpGameInitFailureSignal GameInitFailureSignal { private get; set; }

        [Inject]
        public DuplicatePlayReceivedSignal DuplicatePlayReceivedSignal { private get; set; }

        [Inject]
        public GameErrorNotifier ErrorNotifier { private get; set; }

        [Inject]
        public GameModel GameModel { private get; set; }

        [Inject]
        public GameStateUtils GameStateUtils { private get; set; }

        [Inject]
        public SendCopernicusPvpRetrySignal SendCopernicusServerErrorState { private get; set; }

        [Inject]
        public ConcedeForOpponentSignal ConcedeForOpponentSignal { private get; set; }

        [Inject]
        public GamePredictorHistoryProcessor PredictionHistoryProcessor { private get; set; }

        public void HandleGameInitialized()
        {
            PvpGameInitSuccessSignal.Dispatch();
        }

        public void HandleGameStateUpdated()
        {
            GameStateUpdatedSignal.Dispatch();
        }

        public void HandleOpponentGameStateInvalid()
        {
            ConcedeForOpponentSignal.Dispatch();
        }

        /// <summary>
        /// History is processed before GameStateUpdatedSignal fires, so listeners run after the
        /// processor has handled the play.
        /// </summary>
        public void HandlePredictionSuccess(Play play)
        {
            PredictionHistoryProcessor.ProcessHistory(play);
            GameStateUpdatedSignal.Dispatch();
        }

        public void HandlePredictedPlayComplete(Play play)
        {
            PredictionHistoryProcessor.UpdateAfterPlaySyncedWithServer(play);
        }

        public void HandleGameInitializationError(GameError error, ServerErrorResponseDto serverErrorResponseDto)
        {
            Logger.LogError("PVP", "Game Init Error: " + error);
            // Init errors bypass HandleFatalError, so they dispatch the failure signal even when
            // the game is over or disposing.
            GameInitFailureSignal.Dispatch(error);
            SendCopernicusServerErrorState.Dispatch(serverErrorResponseDto);
        }

        public void HandleSendPlayError(GameError error, ServerErrorResponseDto serverErrorResponseDto)
        {
            Logger.LogError("PVP", "Game Play Error: " + error);
            SendCopernicusServerErrorState.Dispatch(serverErrorResponseDto);
            HandleFatalError(error);
        }

        public void HandleMessagePollError(GameError error, ServerErrorResponseDto serverErrorResponseDto)
        {
            Logger.LogError("PVP", "Pvp Poll Error: " + error);
            HandleFatalError(error);
            SendCopernicusServerErrorState.Dispatch(serverErrorResponseDto);
        }

        public void HandleFailure(ServiceFailure reason)
        {
            Logger.LogError("PVP", "HORRIBLE FAILURE " + reason);
            // No server response exists here, so no server-error state is dispatched and the
            // reason is only logged.
            GameError error = new GameError(GameErrorCode.SERVICE_FAILURE);
            HandleFatalError(error);
        }

        public void HandleDuplicatePlayReceived()
        {
            Logger.LogWarning("PVP", "Duplicate Play Received");
            DuplicatePlayReceivedSignal.Dispatch();
        }
        
        private void HandleFatalError(GameError error)
        {
            // This is skipped once the game is over or the model is disposing, so late errors
            // neither overwrite the state nor raise a notification.
            if (ShouldSendErrorNotification())
            {
                GameModel.SetErrorState(error);
                ErrorNotifier.NotifyOfFatalError(error);
            }
        }

        private bool ShouldSendErrorNotification()
        {
            return !GameStateUtils.IsGameOver() && GameState.Disposing != GameModel.GameState;
        }
    }
}
