using System.Collections.Generic;
using BravoNor.Engine.Dtos;
using BravoNor.Multiplayer.Networking;

namespace BravoNor.NetworkRequest
{
	/// <summary>
	/// Sends a web request with the headers of its providers and hands a 200 body to its response
	/// handler. A failed answer is sent again after the request's wait, up to its retry count, each
	/// retry logged through its RetryLogger; then the handler gets the error. The first
	/// ForcedRetryCount answers count as failures whatever they are (a cheat for trying retries).
	/// </summary>
	public class JsonWebRequestProcessor : WebRequestProcessor
	{
		[Inject]
		public HttpFactory HttpFactory { private get; set; }

		[Inject]
		public HttpResponseDelegateFactory HttpResponseDelegateFactory { private get; set; }

		[Inject]
		public CancelableDelayHandler DelayHandler { private get; set; }

		public Cancelable Process(WebRequest request)
		{
			var sending = new SendingRequest(this, request);
			sending.Send();
			return sending;
		}

		private class SendingRequest : Cancelable
		{
			private readonly JsonWebRequestProcessor Processor;
			private readonly WebRequest Request;
			private int RetriesLeft;
			private int ForcedRetriesLeft;
			private Cancelable Current;
			private bool Canceled;

			public SendingRequest(JsonWebRequestProcessor processor, WebRequest request)
			{
				Processor = processor;
				Request = request;
				RetriesLeft = request.RetryCount;
				ForcedRetriesLeft = request.ForcedRetryCount;
			}

			public bool IsRetrying { get; private set; }

			public void Cancel()
			{
				Canceled = true;
				if (Current != null)
				{
					Current.Cancel();
				}
			}

			public void Send()
			{
				IsRetrying = false;
				var headers = new Dictionary<string, string>();
				if (Request.HeaderProviders != null)
				{
					foreach (WebRequestHeaderProvider provider in Request.HeaderProviders)
					{
						provider.AddHeaders(headers);
					}
				}

				IHttp http = Request.DontUseUnity ? Processor.HttpFactory.CreateWithoutUsingUnity() : Processor.HttpFactory.Create();
				HttpResponseDelegate responseDelegate = Processor.HttpResponseDelegateFactory.GenerateHttpResponseDelegate(Request.Url, Request.RequestBody, OnSuccess, OnFailure);
				Current = Request.IsPost
					? http.Post(Request.Url, Request.RequestBody, responseDelegate, headers)
					: http.Get(Request.Url, responseDelegate, headers);
			}

			private void OnSuccess(string body)
			{
				if (Canceled)
				{
					return;
				}
				if (ForcedRetriesLeft > 0)
				{
					ForcedRetriesLeft--;
					Retry(new ServerErrorResponseDto { StatusCode = 200, RequestedUrl = Request.Url, ErrorDetail = "forced retry" });
					return;
				}
				Request.ResponseHandler.HandleSuccessResponse(body);
			}

			private void OnFailure(ServerErrorResponseDto error)
			{
				if (Canceled)
				{
					return;
				}
				if (ForcedRetriesLeft > 0 || RetriesLeft > 0)
				{
					if (ForcedRetriesLeft > 0)
					{
						ForcedRetriesLeft--;
					}
					else
					{
						RetriesLeft--;
					}
					Retry(error);
					return;
				}
				Request.ResponseHandler.HandleErrorResponse(error);
			}

			private void Retry(ServerErrorResponseDto error)
			{
				Request.RetryLogger(error);
				IsRetrying = true;
				Current = Processor.DelayHandler.Delay(Request.RetryWaitTimeSeconds, () =>
				{
					if (!Canceled)
					{
						Send();
					}
				});
			}
		}
	}
}
