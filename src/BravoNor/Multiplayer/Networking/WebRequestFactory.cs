/*
 * Builds WebRequest objects for the multiplayer services. Each builder serializes or copies the
 * body and picks a response handler that deserializes, passes through or ignores the success body.
 * POST builders attach only the JSON content-type header, and GET builders attach none. Auth and
 * version headers are added only when a caller calls AddAuthTokenHeaders or AddVersionsHeaders.
 * Those two providers are built in PostInject from injected members, so both methods depend on
 * injection having completed.
 */
using System;
using BravoNor.Engine.Data;
using BravoNor.Engine.Dtos;
using BravoNor.Multiplayer.Config;
using BravoNor.Multiplayer.Identity;
using strange.extensions.injector.api;

namespace BravoNor.Multiplayer.Networking
{
	public class WebRequestFactory
	{
		/// <summary>
		/// Holds no state, so one instance is shared by every request this factory builds.
		/// </summary>
		private readonly JsonRequestHeaderProvider JsonRequestHeaderProvider = new JsonRequestHeaderProvider();
		/// <summary>
		/// Null until PostInject runs. Attaching before then adds a null entry to the request's
		/// provider list.
		/// </summary>
		private AuthedRequestHeaderProvider AuthedRequestHeaderProvider;
		private VersionsRequestHeaderProvider VersionsRequestHeaderProvider;

		[Inject]
		public JsonClassDeserializationWrapper JsonSerializer { private get; set; }

		[Inject]
		public AuthedIdentityProvider AuthedIdentityProvider { private get; set; }

		[Inject]
		public AuthTokenProvider AuthTokenProvider { private get; set; }

		[Inject]
		public BuildInfoProvider BuildInfoProvider { private get; set; }

		[Inject]
		public PlatformProvider PlatformProvider { private get; set; }

		[Inject]
		public AssetBundleInfoProvider AssetBundleInfoProvider { private get; set; }

		[Inject]
		public DateTimeFactory DateTimeFactory { private get; set; }

		/// <summary>
		/// Runs after the injector fills the properties above, because both providers take them as
		/// constructor arguments.
		/// </summary>
		[PostConstruct]
		public void PostInject()
		{
			AuthedRequestHeaderProvider =
				new AuthedRequestHeaderProvider(AuthedIdentityProvider, AuthTokenProvider, PlatformProvider, DateTimeFactory);
			VersionsRequestHeaderProvider =
				new VersionsRequestHeaderProvider(AssetBundleInfoProvider, PlatformProvider, BuildInfoProvider);
		}

		/// <summary>
		/// Serializes requestData by its static type P and deserializes the success body into R. A
		/// null requestData is sent as "{}".
		/// </summary>
		public virtual WebRequest CreateSerializedJsonPostRequest<P, R>(string url, P requestData, Action<R> onSuccess,
			Action<ServerErrorResponseDto> onFailure) where R : new()
		{
			// For a value-type P this check always passes, so the data is always serialized.
			var serializedRequestData = requestData != null ? JsonSerializer.Serialize(typeof (P), requestData) : "{}";
			var webRequest = new WebRequest
			{
				Url = url,
				IsPost = true,
				RequestBody = serializedRequestData,
				ResponseHandler = new DeserializeJsonWebRequestResponseHandler<R>(JsonSerializer, onSuccess, onFailure)
			};
			AddWebRequestHeader(webRequest, JsonRequestHeaderProvider);
			return webRequest;
		}

		/// <summary>
		/// Sends an empty JSON object body by passing object as P with null data.
		/// </summary>
		public virtual WebRequest CreateSerializedJsonPostRequest<R>(string url, Action<R> onSuccess,
			Action<ServerErrorResponseDto> onFailure) where R : new()
		{
			return CreateSerializedJsonPostRequest<object, R>(url, null, onSuccess, onFailure);
		}

		/// <summary>
		/// Handles the body like the serialized POST above, but discards the success body, and
		/// onSuccess takes no argument.
		/// </summary>
		public virtual WebRequest CreateSuccessBodyIgnoredJsonPostRequest<P>(string url, P requestData, Action onSuccess,
			Action<ServerErrorResponseDto> onFailure)
		{
			var serializedRequestData = requestData != null ? JsonSerializer.Serialize(typeof (P), requestData) : "{}";
			var webRequest = new WebRequest
			{
				Url = url,
				IsPost = true,
				RequestBody = serializedRequestData,
				ResponseHandler = new IgnoreSuccessBodyJsonWebRequestResponseHandler(onSuccess, onFailure)
			};
			AddWebRequestHeader(webRequest, JsonRequestHeaderProvider);
			return webRequest;
		}

		/// <summary>
		/// Sends "{}" and wraps onSuccess in a delegate that drops the response text.
		/// </summary>
		public virtual WebRequest CreateStringPostRequest(string url, Action onSuccess,
			Action<ServerErrorResponseDto> onFailure)
		{
			var webRequest = new WebRequest
			{
				Url = url,
				IsPost = true,
				RequestBody = "{}",
				ResponseHandler = new PassThroughWebRequestResponseHandler(delegate { onSuccess(); }, onFailure)
			};
			AddWebRequestHeader(webRequest, JsonRequestHeaderProvider);
			return webRequest;
		}

		/// <summary>
		/// Sends data as-is, without serialization. The JSON content-type header is attached only
		/// when isJsonData is true; otherwise the request starts with no header providers at all.
		/// </summary>
		public virtual WebRequest CreateStringPostRequest(string url, string data, bool isJsonData,
			Action<string> onSuccess, Action<ServerErrorResponseDto> onFailure)
		{
			var webRequest = new WebRequest
			{
				Url = url,
				IsPost = true,
				RequestBody = data,
				ResponseHandler = new PassThroughWebRequestResponseHandler(onSuccess, onFailure)
			};
			if (isJsonData)
			{
				AddWebRequestHeader(webRequest, JsonRequestHeaderProvider);
			}
			return webRequest;
		}

		/// <summary>
		/// GET requests carry no body and start with no header providers, not even the JSON one.
		/// </summary>
		public virtual WebRequest CreateSerializedJsonGetRequest<R>(string url, Action<R> onSuccess,
			Action<ServerErrorResponseDto> onFailure) where R : new()
		{
			var webRequest = new WebRequest
			{
				Url = url,
				IsPost = false,
				RequestBody = null,
				ResponseHandler = new DeserializeJsonWebRequestResponseHandler<R>(JsonSerializer, onSuccess, onFailure)
			};
			return webRequest;
		}

		public virtual WebRequest CreateStringGetRequest(string url, Action<string> onSuccess,
			Action<ServerErrorResponseDto> onFailure)
		{
			var webRequest = new WebRequest
			{
				Url = url,
				IsPost = false,
				RequestBody = null,
				ResponseHandler = new PassThroughWebRequestResponseHandler(onSuccess, onFailure)
			};
			return webRequest;
		}

		/// <summary>
		/// Only appends the shared provider. Its values are read later, when its AddHeaders is
		/// called.
		/// </summary>
		public virtual void AddAuthTokenHeaders(WebRequest webRequest)
		{
			AddWebRequestHeader(webRequest, AuthedRequestHeaderProvider);
		}

		public virtual void AddVersionsHeaders(WebRequest webRequest)
		{
			AddWebRequestHeader(webRequest, VersionsRequestHeaderProvider);
		}

		/// <summary>
		/// Creates the list on first use and appends providers in call order. Duplicates are not
		/// filtered, so attaching the same provider twice lists it twice.
		/// </summary>
		private void AddWebRequestHeader(WebRequest webRequest, WebRequestHeaderProvider webRequestHeaderProvider)
		{
			if (webRequest.HeaderProviders == null)
			{
				webRequest.HeaderProviders = new System.Collections.Generic.List<WebRequestHeaderProvider>();
			}
			webRequest.HeaderProviders.Add(webRequestHeaderProvider);
		}
	}
}
