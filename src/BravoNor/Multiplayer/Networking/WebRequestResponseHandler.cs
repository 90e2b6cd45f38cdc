/*
 * Receives a request's outcome: the success body text or the server's error payload.
 */
using BravoNor.Engine.Dtos;

namespace BravoNor.Multiplayer.Networking
{
	public interface WebRequestResponseHandler
	{
		void HandleSuccessResponse(string responseBody);
		void HandleErrorResponse(ServerErrorResponseDto errorDto);
	}
}
