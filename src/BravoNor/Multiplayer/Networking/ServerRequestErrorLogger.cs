/*
 * Logs a server error payload returned by a request.
 */
using BravoNor.Engine.Dtos;

namespace BravoNor.Multiplayer.Networking
{
	public interface ServerRequestErrorLogger
	{
		void LogError(ServerErrorResponseDto serverErrorResponseDto);
	}
}
