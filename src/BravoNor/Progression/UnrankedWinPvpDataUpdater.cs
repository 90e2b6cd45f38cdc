/*
 * Sends the same authenticated win POST as the ranked updater: to the win-match URL with the
 * matchmaking ticket as the last segment and an empty JSON object as the body. Both callbacks are
 * empty, so no PvP data, rewards state or signal changes follow from the reply.
 */
using BravoNor.Engine.Utilities;
using BravoNor.Multiplayer.Config;
using BravoNor.Multiplayer.Networking;

namespace BravoNor.Progression
{
    public class UnrankedWinPvpDataUpdater : IExecutable
    {
        [Inject]
        public MultiplayerUrlFactory Config { private get; set; }

        [Inject]
        public WebRequestFactory WebRequestFactory { private get; set; }

        [Inject]
        public PvpModel Model { private get; set; }

        [Inject]
        public WebRequestProcessor WebRequestProcessor { private get; set; }

        public void Execute()
        {
            var url = string.Format("{0}/{1}", Config.GetUrl(MpCompleteUrl.WinMatch), Model.MatchmakingTicket);
            var postRequest = WebRequestFactory.CreateStringPostRequest(url, "{}", true, HandleSuccess, HandleFailure);
            WebRequestFactory.AddAuthTokenHeaders(postRequest);
            WebRequestFactory.AddVersionsHeaders(postRequest);
            WebRequestProcessor.Process(postRequest);
        }

        private void HandleSuccess(string winGameResponse)
        {
        }
        
        private void HandleFailure(Engine.Dtos.ServerErrorResponseDto errorResponse)
        {
        }
    }
}
