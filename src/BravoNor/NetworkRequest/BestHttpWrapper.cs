/*
 * Sends GET and POST requests through BestHTTP and turns each finished request into a call on the
 * caller's response delegate. Both request kinds get the same defaults and then any optional
 * headers. The defaults are no cache, no retry, a 5 second connect timeout, a 15 second overall
 * timeout, and the pinned SPKI verifier on the alternate SSL stack. Each request is paired with a
 * BestHttpCancelable, and the finish callback checks its flag first, so a cancelled request never
 * reaches the delegate. Results and failures go through the injected HttpResponseSender, which may
 * deliver them at once or after a delay.
 */
using System;
using System.Collections.Generic;
using BestHTTP;
using BravoNor.Engine;
using BravoNor.Multiplayer.Networking;

namespace BravoNor.NetworkRequest
{
	public class BestHttpWrapper : IHttp
	{
		/// <summary>
		/// Seconds allowed to open the connection; TIMEOUT_IN_SECONDS bounds the wait for the whole
		/// response.
		/// </summary>
		private const float CONNECT_TIMEOUT_IN_SECONDS = 5;
		private const float TIMEOUT_IN_SECONDS = 15;
		
		private readonly PinnedSpkiVerifier Verifier;
		private readonly ChannelLogger ChannelLogger;
		private readonly HttpResponseSender ResponseSender;
		
		public BestHttpWrapper(PinnedSpkiVerifier verifier, ChannelLogger channelLogger, HttpResponseSender responseSender)
		{
			Verifier = verifier;
			ChannelLogger = channelLogger;
			ResponseSender = responseSender;
		}
		
		public Cancelable Get(string url, HttpResponseDelegate responseDelegate)
		{
			return Get(url, responseDelegate, null);
		}
		
		public Cancelable Get(string url, HttpResponseDelegate responseDelegate, Dictionary<string, string> headers)
		{
			HTTPRequest request = CreateGetRequest(url, headers);	
			BestHttpCancelable cancelable = new BestHttpCancelable(request);

			// The callback is attached before Send, so it is in place whenever the request
			// finishes.
			request.Callback = CreateRequestDelegate(responseDelegate, cancelable);
			request.Send();
			
			return cancelable;
		}
		
		public Cancelable Post(string url, string body, HttpResponseDelegate responseDelegate)
		{
			return Post(url, body, responseDelegate, null);
		}
		
		public Cancelable Post(string url, string body, HttpResponseDelegate responseDelegate, Dictionary<string, string> headers)
		{
			HTTPRequest request = CreatePostRequest(url, body, headers);	
			BestHttpCancelable cancelable = new BestHttpCancelable(request);

			request.Callback = CreateRequestDelegate(responseDelegate, cancelable);
			request.Send();
			
			return cancelable;
		}
		
		/// <summary>
		/// Builds the finish callback. Error and both timeout states become an error call with a
		/// fixed message. Finished passes the response on. Any other state invokes nothing.
		/// Exceptions thrown while handling, including by a delegate that runs right away, are
		/// logged on the NET channel with the request URI instead of being rethrown.
		/// </summary>
		private OnRequestFinishedDelegate CreateRequestDelegate(HttpResponseDelegate responseDelegate, BestHttpCancelable cancellable)
		{	
			OnRequestFinishedDelegate requestDelegate = new OnRequestFinishedDelegate(delegate(HTTPRequest originalRequest, HTTPResponse response)
			{
				try
				{	
					// A cancelled request has already been aborted and disposed, so its outcome is
					// ignored.
					if(cancellable.IsCancelled())
					{
						return;
					}
					
                	switch (originalRequest.State)
                	{
						case HTTPRequestStates.Error:
							HandleErrorMessaging(responseDelegate, originalRequest, response, "Request Finished with Error!");
							break;
						case HTTPRequestStates.ConnectionTimedOut:
							HandleErrorMessaging(responseDelegate, originalRequest, response, "Timed out trying to connect!");
							break;
						case HTTPRequestStates.TimedOut:
							HandleErrorMessaging(responseDelegate, originalRequest, response, "Timed out waiting on response!");
							break;
						case HTTPRequestStates.Finished:
							ResponseSender.SendResponseToDelegate(responseDelegate, response);
							break;
                	};
				}
				catch(Exception ex)
				{
					ChannelLogger.LogError("NET", String.Format("OnRequestFinishedDelegate for URI:'{0}' threw:{1}", originalRequest.Uri, ex));
				}
			});
			
			return requestDelegate;
		}
		
		private void HandleErrorMessaging(HttpResponseDelegate responseDelegate, HTTPRequest originalRequest, HTTPResponse response, string errorMessage)
		{
			// An error state may come with no response object; the status code is then -1 and the
			// headers are null.
			int statusCode = GetStatusCode(response);
			string errorMessageWithException = BuildErrorMessage(errorMessage, originalRequest);
			Dictionary<string, List<string>> responseHeaders = response == null ? null : response.Headers;
			
			ResponseSender.SendErrorToDelegate(responseDelegate, statusCode, responseHeaders, errorMessageWithException);
		}
		
		private string BuildErrorMessage(string baseMessage, HTTPRequest originalRequest)
		{
			// For a connect timeout with no exception, the result is "Timed out trying to
			// connect!, No Exception object found.".
			return String.Format("{0}, {1}", baseMessage, BuildException(originalRequest));
		}
		
		private string BuildException(HTTPRequest originalRequest)
		{
			if(originalRequest.Exception != null)
			{
				return String.Format("Exception: {0}", originalRequest.Exception);
			}
			
			return "No Exception object found.";
		}
		
		private static int GetStatusCode(HTTPResponse response)
		{
			return response == null ? -1 : response.StatusCode;
		}
		
		private HTTPRequest CreateGetRequest(string url, Dictionary<string, string> headers)
		{
			HTTPRequest request = new HTTPRequest(new Uri(url));
			SetRequestDefaults(request);
			SetHeaders(headers, request);
			
			return request;
		}

		private void SetRequestDefaults(HTTPRequest request)
		{
			request.DisableCache = true;
			request.DisableRetry = true;
			request.ConnectTimeout = TimeSpan.FromSeconds(CONNECT_TIMEOUT_IN_SECONDS);
			request.Timeout = TimeSpan.FromSeconds(TIMEOUT_IN_SECONDS);
			// Server certificates are checked by the injected PinnedSpkiVerifier, with BestHTTP's
			// alternate SSL stack turned on alongside it.
			request.CustomCertificateVerifyer = Verifier;
			request.UseAlternateSSL = true;
		}
		
		private static void SetHeaders(Dictionary<string, string> headers, HTTPRequest request)
		{
			// Null means there are no headers to add; the shorter Get and Post overloads pass
			// null.
			if (headers == null)
			{
				return;
			}
			
			foreach(var kvp in headers)
			{	
				request.AddHeader(kvp.Key, kvp.Value);
			}
		}
		
		private HTTPRequest CreatePostRequest(string url, string body, Dictionary<string, string> headers)
		{
			HTTPRequest request = new HTTPRequest(new Uri(url), HTTPMethods.Post);
			SetRequestDefaults(request);
			SetHeaders(headers, request);
			
			// The body is sent as UTF-8 bytes, so body must not be null, or GetBytes throws here.
			request.RawData = System.Text.Encoding.UTF8.GetBytes(body);
		
			return request;
		}
	}
}
