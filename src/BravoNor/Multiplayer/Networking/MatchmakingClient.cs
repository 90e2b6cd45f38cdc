/*
 * Drives one matchmaking search over POST requests, each carrying auth-token and version headers
 * and sent through the auth-checked processor. FindMatchAsync raises IsCurrentlyMatchmaking in the
 * shared PvpModel and sends the player's selection data. Each reply is parsed as JSON and passed
 * to HttpResponseCommandFactory, whose command runs at once, so the search moves on through those
 * commands; a match-ready reply, for one, stores the ticket and calls SendImHereRequest.
 * CurrentRequest lets CancelMatchmaking abort what Post last sent.
 */
using System.Collections.Generic;
using BravoNor.Core.Serialization;
using BravoNor.Engine.Dtos;
using BravoNor.Multiplayer.Config;
using MiniJSON;

namespace BravoNor.Multiplayer.Networking
{
    /// <summary>
    /// Finds an opponent through the matchmaking server: it asks for a match with the player's
    /// selection data, polls while the server says to wait, and says it is here once a match is
    /// made. Every reply runs as the command its type names.
    /// </summary>
    public class MatchmakingClient : IMatchmakingClient
    {
        public const string GAME_ID_KEY = "g";

        [Inject]
        public MultiplayerUrlFactory UrlFactory { private get; set; }
        [Inject]
        public PvpModel PvpModel { private get; set; }
        [Inject]
        public JsonWrapper JsonWraps { private get; set; }
        [Inject]
        public SelectionDataDictionaryBuilder SelectionDataBuilder { private get; set; }
        [Inject]
        public WebRequestFactory RequestFactory { private get; set; }
        [Inject(WebRequestProcessorNamedType.AuthChecked)]
        public WebRequestProcessor RequestProcessor { private get; set; }
        [Inject]
        public HttpResponseCommandFactory CommandFactory { private get; set; }
        [Inject]
        public MatchmakingStateUpdateHandler StateUpdateHandler { private get; set; }

        /// <summary>
        /// Only the most recent Post is tracked; cleared when its reply arrives or on cancel.
        /// </summary>
        private Cancelable CurrentRequest;

        public void FindMatchAsync()
        {
            PvpModel.IsCurrentlyMatchmaking = true;
            // The builder's dictionary is serialized by JsonWrapper; a network failure reports a
            // make-match error.
            var body = JsonWraps.Serialize(SelectionDataBuilder.Build(PvpModel.PlayerSelectionData));
            Post(MpCompleteUrl.MatchMaking, body, StateUpdateHandler.HandleMakeMatchNetworkingError);
        }

        /// <summary>
        /// Polls only while matchmaking, so a cancelled search stops at the next reply.
        /// </summary>
        public void PollForMatch()
        {
            if (PvpModel.IsCurrentlyMatchmaking)
            {
                Post(MpCompleteUrl.MatchPoll, "{}", StateUpdateHandler.HandleMatchPollingError);
            }
        }

        public void CancelMatchmaking()
        {
            PvpModel.IsCurrentlyMatchmaking = false;
            if (CurrentRequest != null)
            {
                CurrentRequest.Cancel();
                CurrentRequest = null;
            }
            // The cancel notice bypasses Post, so it does not replace CurrentRequest and its reply
            // is not run as a command.
            var request = RequestFactory.CreateStringPostRequest(UrlFactory.GetUrl(MpCompleteUrl.CancelMatchMaking), "{}", true,
                delegate { }, delegate { });
            RequestFactory.AddAuthTokenHeaders(request);
            RequestFactory.AddVersionsHeaders(request);
            RequestProcessor.Process(request);
        }

        public void SendImHereRequest(string gameId)
        {
            // Body is {"g": gameId}, the same key MatchReadyResponseExecutable reads the game id
            // from.
            var body = JsonWraps.Serialize(new Dictionary<string, string> { { GAME_ID_KEY, gameId } });
            Post(MpCompleteUrl.ImHere, body, StateUpdateHandler.HandleImHereError);
        }

        private void Post(MpCompleteUrl url, string body, System.Action<ServerErrorResponseDto> onFailure)
        {
            // Success goes to HandleReply; failure goes straight to the caller's per-endpoint
            // handler.
            var request = RequestFactory.CreateStringPostRequest(UrlFactory.GetUrl(url), body, true, HandleReply, onFailure);
            RequestFactory.AddAuthTokenHeaders(request);
            RequestFactory.AddVersionsHeaders(request);
            CurrentRequest = RequestProcessor.Process(request);
        }

        private void HandleReply(string reply)
        {
            // Cleared before the command runs, since that command may call Post and set it again.
            CurrentRequest = null;
            CommandFactory.Create(Json.Deserialize(reply) as Dictionary<string, object>).Execute();
        }
    }
}
