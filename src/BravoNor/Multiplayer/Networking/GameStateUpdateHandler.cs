/*
 * Receives networked game events: initialization, state updates, and errors while initializing,
 * sending plays or polling messages, each with the server's error payload. It also receives
 * service failures, duplicate plays, an invalid opponent state and prediction results.
 */
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Dtos;

namespace BravoNor.Multiplayer.Networking
{
	public interface GameStateUpdateHandler
	{
		void HandleGameInitialized();
		void HandleGameStateUpdated();
		void HandleGameInitializationError(GameError error, ServerErrorResponseDto serverErrorDto);
	    void HandleSendPlayError(GameError error, ServerErrorResponseDto serverErrorDto);
	    void HandleMessagePollError(GameError error, ServerErrorResponseDto serverErrorDto);
        void HandleFailure(ServiceFailure reason);
	    void HandleDuplicatePlayReceived();
        void HandleOpponentGameStateInvalid();
        void HandlePredictionSuccess(Play play);
        void HandlePredictedPlayComplete(Play play);
	}
}
