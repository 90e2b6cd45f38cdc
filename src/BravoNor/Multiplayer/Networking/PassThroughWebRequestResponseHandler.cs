/*
 * Response handler that hands the success body text to its callback unchanged and forwards server
 * error payloads to the failure callback. WebRequestFactory also uses it to drop the body by
 * wrapping a parameterless action.
 */
using System;
using BravoNor.Engine.Dtos;

namespace BravoNor.Multiplayer.Networking
{
	public class PassThroughWebRequestResponseHandler : WebRequestResponseHandler
	{
		private readonly Action<string> OnSuccess;
		private readonly Action<ServerErrorResponseDto> OnFailure;
		
		public PassThroughWebRequestResponseHandler(Action<string> successHandler, Action<ServerErrorResponseDto> failureHandler)
		{
			OnSuccess = successHandler;
			OnFailure = failureHandler;
		}

		public void HandleSuccessResponse(string responseBody)
		{
			OnSuccess(responseBody);
		}

		public void HandleErrorResponse(ServerErrorResponseDto errorDto)
		{
			OnFailure(errorDto);
		}
	}
}
