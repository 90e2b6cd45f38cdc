/*
 * Builds the callback that receives an HTTP status, headers and body for one request. Each call
 * raises ResponseReceived and logs the exchange. A 200 body then goes to onSuccess, and any other
 * status goes to onFailure as a ServerErrorResponseDto. Subclasses can override IsSuccess and
 * HandleFailure to change routing. Error bodies are parsed as JSON when possible. Empty or
 * unparsable bodies still produce a DTO carrying the status and URL.
 */
using System;
using System.Collections.Generic;
using BravoNor.Engine;
using BravoNor.Engine.Data;
using BravoNor.Engine.Dtos;

namespace BravoNor.Multiplayer.Networking
{
	public class HttpResponseDelegateFactory
	{
		/// <summary>
		/// The empty initial handler lets the event be raised without a null check when nothing is
		/// subscribed.
		/// </summary>
		public event EventHandler<HttpResponseReceivedEventArgs> ResponseReceived = (sender, e) => { };

		[Inject]
		public JsonClassDeserializationWrapper JsonSerializer { private get; set; }

		[Inject]
		public ChannelLogger ChannelLogger { private get; set; }

		private const string RESPONSE_LOG_FORMAT = "Response Received:\nurl: {0}\nstatus: {1}\nresponse: {2}\nbody: {3}";

		public HttpResponseDelegate GenerateHttpResponseDelegate(string url, string body, Action<string> onSuccess, Action<ServerErrorResponseDto> onFailure)
		{

			return (status, responseHeaders, responseBody) =>
			{
				TriggerResponseReceivedEvent(status, responseHeaders, responseBody);
				// The message is a lambda, so the string is formatted only if the logger invokes
				// it.
				ChannelLogger.LogDebug("NET", () => string.Format(RESPONSE_LOG_FORMAT, url, status, responseBody, body));

				if (IsSuccess(status))
					onSuccess(responseBody);
				else
					HandleFailure(status, url, onFailure, responseBody);
			};
		}

		protected virtual bool IsSuccess(int statusCode)
		{
			// Only exactly 200 counts; 201 or 204, for example, go to the failure path.
			return statusCode == 200;
		}

		protected virtual void HandleFailure(int statusCode, string url, Action<ServerErrorResponseDto> onFailure, string responseBody)
		{
			onFailure( TryParseErrorResponse(statusCode, url, responseBody));
		}

		private ServerErrorResponseDto TryParseErrorResponse(int statusCode, string url, string responseBody)
		{
			if (string.IsNullOrEmpty(responseBody))
			{
				return new ServerErrorResponseDto
				{
					ErrorDetail = "Empty response body",
					StatusCode = statusCode,
					RequestedUrl = url
				};
			}
			
			try
			{
				// The parsed status and URL are overwritten with the real ones from this response.
				var json = (ServerErrorResponseDto) JsonSerializer.Deserialize(typeof(ServerErrorResponseDto), responseBody);
				json.StatusCode = statusCode;
				json.RequestedUrl = url;
				return json;
			}
			catch (Exception)
			{
				// The raw body is kept in ErrorDebug so the unparsed text is not lost.
				return new ServerErrorResponseDto
				{
					ErrorDetail = "Could not parse ServerErrorResponseDto",
					ErrorDebug = responseBody,
					StatusCode = statusCode,
					RequestedUrl = url
				};
			}
		}

		private void TriggerResponseReceivedEvent(int status, IDictionary<string, List<string>> responseHeaders, string responseBody)
		{
			// Subscriber exceptions are logged and swallowed so response handling continues. A
			// throwing subscriber still stops later subscribers of that one raise.
			try
			{
				var eventArgs = new HttpResponseReceivedEventArgs(status, responseHeaders, responseBody);
				ResponseReceived(this, eventArgs);
			}
			catch (Exception ex)
			{
				ChannelLogger.LogError("NET", string.Format("Exception triggering ResponseReceived event: {0}", ex));
			}
		}
	}
}
