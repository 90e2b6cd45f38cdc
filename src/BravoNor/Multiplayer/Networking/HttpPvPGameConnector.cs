using System;
using BravoNor.Multiplayer.Config;

namespace BravoNor.Multiplayer.Networking
{
    /// <summary>
    /// Sends a message of the match to the game's server as the opponent's poll reads it: a JSON
    /// object whose "ty" names the message and whose "p" holds its bytes in base 64.
    /// </summary>
    public class HttpPvPGameConnector : PvPGameConnector
    {
        [Inject]
        public MultiplayerUrlFactory UrlFactory { private get; set; }
        [Inject]
        public WebRequestFactory RequestFactory { private get; set; }
        [Inject(WebRequestProcessorNamedType.AuthChecked)]
        public WebRequestProcessor RequestProcessor { private get; set; }

        public void Send(string type, byte[] bytes)
        {
            Send(type, bytes, delegate { }, delegate { });
        }

        public void Send(string type, byte[] bytes, Action onSuccess, Action onFailure)
        {
            var message = new System.Collections.Generic.Dictionary<string, object>
            {
                { "ty", type },
                { PvpPlayExecutable.PLAY_KEY, Convert.ToBase64String(bytes) }
            };
            var request = RequestFactory.CreateStringPostRequest(UrlFactory.GetUrl(MpCompleteUrl.PvPPlay),
                MiniJSON.Json.Serialize(message), true, delegate { onSuccess(); }, delegate { onFailure(); });
            RequestFactory.AddAuthTokenHeaders(request);
            RequestFactory.AddVersionsHeaders(request);
            RequestProcessor.Process(request);
        }
    }
}
