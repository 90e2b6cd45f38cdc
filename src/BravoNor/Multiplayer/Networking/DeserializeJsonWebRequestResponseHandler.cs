/*
 * Response handler that turns a successful JSON body into an object of type T through the injected
 * deserializer and passes it to the success callback. Server errors go straight to the failure
 * callback.
 */
using System;
using BravoNor.Engine.Data;
using BravoNor.Engine.Dtos;

namespace BravoNor.Multiplayer.Networking
{
	public class DeserializeJsonWebRequestResponseHandler<T> : WebRequestResponseHandler
	{
		private readonly JsonClassDeserializationWrapper Deserializer;
		private readonly Action<T> OnSuccess;
		private readonly Action<ServerErrorResponseDto> OnFailure;

		public DeserializeJsonWebRequestResponseHandler(JsonClassDeserializationWrapper deserializer,
			Action<T> successHandler, Action<ServerErrorResponseDto> failureHandler)
		{
			Deserializer = deserializer;
			OnSuccess = successHandler;
			OnFailure = failureHandler;
		}

		public void HandleSuccessResponse(string responseBody)
		{
			// Deserialize returns object, so the value is cast to T. A result of another type
			// throws here, and OnSuccess is then never called.
			var returnValue = (T) Deserializer.Deserialize(typeof (T), responseBody);
			OnSuccess(returnValue);
		}

		public void HandleErrorResponse(ServerErrorResponseDto errorDto)
		{
			OnFailure(errorDto);
		}
	}
}
