using System.Collections.Generic;
using BravoNor.Core.Utilities;
using BravoNor.Engine.Dtos;
using BravoNor.Multiplayer.Config;
using MiniJSON;

namespace BravoNor.Multiplayer.Networking
{
    /// <summary>
    /// Asks the game's server for the match's messages, one poll at a time: each answer is run as
    /// the command its type names, and the next poll goes out after it. A failed poll is reported
    /// to the game and marks the poller as failing until a poll succeeds again.
    /// </summary>
    public class PvpMessagePoller
    {
        [Inject]
        public MultiplayerUrlFactory UrlFactory { private get; set; }
        [Inject]
        public WebRequestFactory RequestFactory { private get; set; }
        [Inject(WebRequestProcessorNamedType.AuthChecked)]
        public WebRequestProcessor RequestProcessor { private get; set; }
        [Inject]
        public HttpResponseCommandFactory CommandFactory { private get; set; }
        [Inject]
        public GameStateUpdateHandler GameStateUpdateHandler { private get; set; }

        private Cancelable CurrentPoll;
        private bool Failing;

        public virtual void PollForMessages()
        {
            CancelExistingPollRequests();
            var request = RequestFactory.CreateStringPostRequest(UrlFactory.GetUrl(MpCompleteUrl.PvPPoll), "{}", true,
                HandleMessages, HandleFailure);
            RequestFactory.AddAuthTokenHeaders(request);
            RequestFactory.AddVersionsHeaders(request);
            CurrentPoll = RequestProcessor.Process(request);
        }

        public virtual void CancelExistingPollRequests()
        {
            if (CurrentPoll != null)
            {
                CurrentPoll.Cancel();
                CurrentPoll = null;
            }
        }

        public virtual bool IsFailing()
        {
            return Failing;
        }

        private void HandleMessages(string response)
        {
            Failing = false;
            CurrentPoll = null;
            CommandFactory.Create(Json.Deserialize(response) as Dictionary<string, object>).Execute();
            PollForMessages();
        }

        private void HandleFailure(ServerErrorResponseDto error)
        {
            Failing = true;
            CurrentPoll = null;
            GameStateUpdateHandler.HandleMessagePollError(new GameError(GameErrorCode.CLIENT_PVP_NETWORK_ERROR), error);
        }
    }
}
