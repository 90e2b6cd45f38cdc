using System;
using System.Collections.Generic;
using BravoNor.Engine.Dtos;
using MiniJSON;

namespace BravoNor.Multiplayer.Networking
{
    /// <summary>
    /// Posts a JSON body to a multiplayer endpoint; the server's reply runs as the command its type
    /// names, as the matchmaking client's replies do.
    /// </summary>
    public class PvpDataPoster
    {
        [Inject]
        public WebRequestFactory RequestFactory { private get; set; }
        [Inject(WebRequestProcessorNamedType.AuthChecked)]
        public WebRequestProcessor RequestProcessor { private get; set; }
        [Inject]
        public HttpResponseCommandFactory CommandFactory { private get; set; }

        /// <summary>
        /// One attempt only; a failure goes straight to onFailure.
        /// </summary>
        public virtual Cancelable PostWithoutRetries(string url, string body, Action<ServerErrorResponseDto> onFailure)
        {
            var request = RequestFactory.CreateStringPostRequest(url, body, true,
                reply => CommandFactory.Create(Json.Deserialize(reply) as Dictionary<string, object>).Execute(), onFailure);
            RequestFactory.AddAuthTokenHeaders(request);
            RequestFactory.AddVersionsHeaders(request);
            request.RetryCount = 0;
            request.ForcedRetryCount = 0;
            return RequestProcessor.Process(request);
        }
    }
}
