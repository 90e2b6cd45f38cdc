using BravoNor.CopernicusEvents;
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Dtos;
using BravoNor.Matchmaking;
using BravoNor.Multiplayer.Networking;

namespace BravoNor.PVP
{
    public class UnityMatchmakingStateUpdateHandler : MatchmakingStateUpdateHandler
    {
        private readonly MatchmakingCompleteSignal SuccessSignal;
        private readonly MatchmakingErrorSignal ErrorSignal;
        private readonly MatchMakingWaitingSignal WaitSignal;
        private readonly ChannelLogger Logger;
        private readonly GameErrorMessageFactory ErrorMessageFactory;
        private readonly PvPMatchProgressTracker MatchProgressTracker;
        private readonly PvpModel PvpModel;
        
        /// <summary>
        /// Dependencies arrive through constructor injection and are kept in readonly fields for
        /// the handler's lifetime.
        /// </summary>
        [Construct]
        public UnityMatchmakingStateUpdateHandler(MatchmakingCompleteSignal successSignal,
            MatchmakingErrorSignal errorSignal,
            MatchMakingWaitingSignal waitSignal,
            ChannelLogger logger,
            GameErrorMessageFactory errorMessageFactory,
            PvPMatchProgressTracker pvpMatchProgressTracker,
            PvpModel pvpModel)
        {
            SuccessSignal = successSignal;
            ErrorSignal = errorSignal;
            WaitSignal = waitSignal;
            Logger = logger;
            ErrorMessageFactory = errorMessageFactory;
            MatchProgressTracker = pvpMatchProgressTracker;
            PvpModel = pvpModel;
        }
        
        public void HandleWaitingForMatch(string timeToWait)
        {
            MatchProgressTracker.Send(PvPMatchProgressMetricsEvent.MatchPollingStart);
            PvpModel.IsCurrentlyMatchmaking = true;
            // The wait time is forwarded unchanged as a string.
            WaitSignal.Dispatch(timeToWait);
        }

        public void HandleMatchMade()
        {
            MatchProgressTracker.Send(PvPMatchProgressMetricsEvent.MatchMade);
            PvpModel.IsCurrentlyMatchmaking = false;
            SuccessSignal.Dispatch();
        }

        public void HandleMakeMatchNetworkingError(ServerErrorResponseDto response)
        {
            MatchProgressTracker.Send(PvPMatchProgressMetricsEvent.MatchMakingError);
            SendDefaultNetworkError("MakeMatch error: " , response);
        }

        public void HandleMatchPollingError(ServerErrorResponseDto response)
        {
            MatchProgressTracker.Send(PvPMatchProgressMetricsEvent.MatchPollingError);
            SendDefaultNetworkError("MatchPoll error: " , response);
        }

        public void HandleCreateChallengeError(ServerErrorResponseDto response)
        {
            MatchProgressTracker.Send(PvPMatchProgressMetricsEvent.CreateChallengeError);
            SendDefaultNetworkError("CreateChallenge error: " , response);
        }

        public void HandleImHereStart()
        {
            MatchProgressTracker.Send(PvPMatchProgressMetricsEvent.ImHereStart);
        }

        public void HandleImHereError(ServerErrorResponseDto response)
        {
            MatchProgressTracker.Send(PvPMatchProgressMetricsEvent.ImHereError);
            SendDefaultNetworkError("ImHere error: " , response);
        }

        /// <summary>
        /// Every error path in this class ends here, so the matchmaking flag is cleared before the
        /// factory's message for the error is dispatched.
        /// </summary>
        public void HandleError(GameError error)
        {
            PvpModel.IsCurrentlyMatchmaking = false;
            string errorDialogMessage = ErrorMessageFactory.GetMessage(error);
            ErrorSignal.Dispatch(errorDialogMessage);
        }

        public void HandleMakeMatchError()
        {
            // Unlike the networking handlers, this sends no progress metric and logs nothing.
            GameError error = new GameError(GameErrorCode.PLAYER_NOT_IN_STARTING_STATE);
            HandleError(error);
        }

        private void SendDefaultNetworkError(string errorPrefix, ServerErrorResponseDto response)
        {
            // ToString is called on the response, so each networking handler needs a non-null
            // response.
            var errorMessageAsString = response.ToString();
            Logger.LogError("PVP", errorPrefix + errorMessageAsString);
            GameError error = new GameError(GameErrorCode.NETWORK_ERROR);
            HandleError(error);
        }
    }
}
