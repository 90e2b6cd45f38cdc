/*
 * Plain data object describing one HTTP request: address, body, verb, header providers, response
 * handler and retry settings.
 */
using System;
using System.Collections.Generic;
using BravoNor.Engine.Dtos;

namespace BravoNor.Multiplayer.Networking
{
	public class WebRequest
	{
		private static readonly Action<ServerErrorResponseDto> NullDelegate = delegate { };

		public String Url;
		public string RequestBody;
		public bool IsPost;
		public bool DontUseUnity = true;
		/// <summary>
		/// Stays null until a provider is added. WebRequestFactory creates the list on first use.
		/// </summary>
		public List<WebRequestHeaderProvider> HeaderProviders;
		public WebRequestResponseHandler ResponseHandler;
		public Action<ServerErrorResponseDto> RetryLogger;
		public int RetryCount;
		public int ForcedRetryCount;
		public float RetryWaitTimeSeconds;

		public WebRequest()
		{
			// Starts as a shared no-op delegate, so it can be invoked without a null check.
			RetryLogger = NullDelegate;
		}
	}
}
