/*
 * Response handler for requests whose success body does not matter. Success calls a parameterless
 * action, and errors pass the server's error payload to the failure action.
 */
using System;
using BravoNor.Engine.Data;
using BravoNor.Engine.Dtos;

namespace BravoNor.Multiplayer.Networking
{
	public class IgnoreSuccessBodyJsonWebRequestResponseHandler : WebRequestResponseHandler
	{
		private readonly Action OnSuccess;
		private readonly Action<ServerErrorResponseDto> OnFailure;

		public IgnoreSuccessBodyJsonWebRequestResponseHandler(Action successHandler,
			Action<ServerErrorResponseDto> failureHandler)
		{
			OnSuccess = successHandler;
			OnFailure = failureHandler;
		}

		/// <summary>
		/// The body is discarded unread, so an empty or malformed body still counts as success.
		/// </summary>
		public void HandleSuccessResponse(string responseBody)
		{
			OnSuccess();
		}

		public void HandleErrorResponse(ServerErrorResponseDto errorDto)
		{
			OnFailure(errorDto);
		}
	}
}
