/*
 * Reports a ranked PvP win to the server and applies the reply. Execute marks rewards as fetching
 * and sends an authenticated POST. On success the callback parses the response into new PvP data
 * plus rank-up and tier-up rewards. On any failure it sets the error state and clears rewards.
 * Either way, WinGameWebResponseReceivedSignal tells listeners whether the update worked.
 */
using System;
using BravoNor.Engine;
using BravoNor.Engine.Data;
using BravoNor.Engine.Dtos;
using BravoNor.Engine.Utilities;
using BravoNor.Multiplayer.Config;
using BravoNor.Multiplayer.Networking;
using BravoNor.PVP;

namespace BravoNor.Progression
{
    public class RankedWinPvpDataUpdater : IExecutable
    {
        [Inject]
        public MultiplayerUrlFactory Config { private get; set; }

        [Inject]
        public WebRequestFactory WebRequestFactory { private get; set; }

        [Inject]
        public PvpModel Model { private get; set; }

        [Inject]
        public WebRequestProcessor WebRequestProcessor { private get; set; }

        [Inject]
        public ChannelLogger Logger { private get; set; }

        [Inject]
        public PvpDataService PvpDataService { private get; set; }

        [Inject]
        public PvpRewardsService PvpRewardsService { private get; set; }

        [Inject]
        public JsonClassDeserializationWrapper Deserializer { private get; set; }
        
        [Inject]
        public WinGameWebResponseReceivedSignal WinGameWebResponseReceivedSignal { private get; set; }

        [Inject]
        public PvpRewardsMetricsSender PvpRewardsMetricsSender { private get; set; }
        
        public void Execute()
        {
            // This is set before the request goes out, so observers see the fetch as in progress
            // until a callback replaces the state.
            PvpRewardsService.State = PvpRewardsState.FetchingData;

            // The matchmaking ticket becomes the last path segment: a base of A and a ticket of t1
            // give A/t1.
            var url = string.Format("{0}/{1}", Config.GetUrl(MpCompleteUrl.WinMatch), Model.MatchmakingTicket);
            var postRequest = WebRequestFactory.CreateStringPostRequest(url, "{}", true, HandleSuccess, HandleFailure);
            WebRequestFactory.AddAuthTokenHeaders(postRequest);
            WebRequestFactory.AddVersionsHeaders(postRequest);
            WebRequestProcessor.Process(postRequest);
        }

        private void HandleSuccess(string winGameResponse)
        {
            try
            {
                var parser = new EndPvpGameDataParser(Deserializer);
                parser.Populate(winGameResponse);
                Logger.LogVerbose("PVP", parser.PvpData.ToString());
                PvpDataService.UpdatePvpData(parser.PvpData);
                PvpRewardsService.State = PvpRewardsState.Updated;
                // Rewards must be stored before SendMetrics runs, because it reads them back from
                // PvpRewardsService.
                PvpRewardsService.RankUpRewards = parser.RankUpRewards;
                PvpRewardsService.TierUpRewards = parser.TierUpRewards;
                DispatchResponseReceivedSignal(true);
                PvpRewardsMetricsSender.SendMetrics();
            }
            catch (Exception e)
            {
                // Parse errors and exceptions from any later step in the try end up here. If one
                // comes after the true signal was dispatched, listeners also receive a false one.
                Logger.LogError("PVP", e.Message);
                HandleFailure();
            }
        }
        
        /// <summary>
        /// Adapts the request's error callback; the server's error details are not used.
        /// </summary>
        private void HandleFailure(Engine.Dtos.ServerErrorResponseDto errorResponse)
        {
            HandleFailure();
        }
        
        private void HandleFailure()
        {
            PvpRewardsService.State = PvpRewardsState.Error;
            PvpRewardsService.ClearRewards();
            DispatchResponseReceivedSignal(false);
        }

        private void DispatchResponseReceivedSignal(bool responseResult)
        {
            WinGameWebResponseReceivedSignal.Dispatch(responseResult);
        }
    }
}
