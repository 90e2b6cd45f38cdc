/*
 * Delivers responses and errors to the caller's delegate at once, inside the same call.
 */
using System.Collections.Generic;
using BestHTTP;
using BravoNor.Multiplayer.Networking;

namespace BravoNor.NetworkRequest
{
	public class ImmediateHttpResponseSender : HttpResponseSender
	{
		public const int NO_RESPONSE_STATUS_CODE = -2;
		
		public void SendResponseToDelegate(HttpResponseDelegate responseDelegate, HTTPResponse response)
		{
			// A finished request can still lack a response object. The delegate then gets status
			// -2, which differs from the -1 BestHttpWrapper uses for errors, along with null
			// headers and a fixed message as the body.
			if(response == null)
			{
				const int statusCode = NO_RESPONSE_STATUS_CODE;
				const string bodyWithWorkaround = "No response, no status, and body was empty.";;
				
				responseDelegate(statusCode, null, bodyWithWorkaround);
			}
			else
			{
				responseDelegate(response.StatusCode, response.Headers, response.DataAsText);
			}
		} 
		
		public void SendErrorToDelegate(HttpResponseDelegate responseDelegate, int statusCode, IDictionary<string, List<string>> responseHeaders, string errorMessage)
		{
			responseDelegate(statusCode, responseHeaders, errorMessage);
		} 
	}
}
