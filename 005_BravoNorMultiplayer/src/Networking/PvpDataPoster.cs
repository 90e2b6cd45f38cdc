using System;
using BravoNor.Engine.Dtos;

namespace BravoNor.Multiplayer.Networking
{
    /// <summary>
    /// Posts a JSON body to a multiplayer endpoint.
    /// </summary>
    public class PvpDataPoster
    {
        [Inject]
        public WebRequestFactory RequestFactory { private get; set; }
        [Inject(WebRequestProcessorNamedType.AuthChecked)]
        public WebRequestProcessor RequestProcessor { private get; set; }

        /// <summary>
        /// One attempt only; a failure goes straight to onFailure.
        /// </summary>
        public virtual Cancelable PostWithoutRetries(string url, string body, Action<ServerErrorResponseDto> onFailure)
        {
            var request = RequestFactory.CreateStringPostRequest(url, body, true, delegate { }, onFailure);
            RequestFactory.AddAuthTokenHeaders(request);
            RequestFactory.AddVersionsHeaders(request);
            request.RetryCount = 0;
            request.ForcedRetryCount = 0;
            return RequestProcessor.Process(request);
        }
    }
}
