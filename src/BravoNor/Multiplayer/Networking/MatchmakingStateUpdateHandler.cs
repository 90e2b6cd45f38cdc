/*
 * Receives matchmaking progress: waiting, with the estimated time as text, match made, and
 * presence check started. It also receives errors from making a match, polling, challenges, the
 * presence check, and general game errors.
 */
using BravoNor.Core.Utilities;
using BravoNor.Engine.Dtos;

namespace BravoNor.Multiplayer.Networking
{
	public interface MatchmakingStateUpdateHandler
	{
		void HandleWaitingForMatch(string timeToWait);

		void HandleMatchMade();

		void HandleMakeMatchNetworkingError(ServerErrorResponseDto response);

		void HandleMatchPollingError(ServerErrorResponseDto reponse);

		void HandleCreateChallengeError(ServerErrorResponseDto response);

		void HandleImHereStart();

		void HandleImHereError(ServerErrorResponseDto response);

		void HandleError(GameError error);

	    void HandleMakeMatchError();
	}
}
