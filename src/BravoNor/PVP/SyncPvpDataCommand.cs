/*
 * Fetches the player's PvP data from the multiplayer server and stores it. A JSON GET with
 * auth-token and version headers goes to the base multiplayer URL plus the PvP data path, through
 * the auth-checked processor. Either callback reports completion to the shared SyncRequest and
 * releases the command.
 */
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.Core;
using BravoNor.Engine.Dtos;
using BravoNor.Game;
using BravoNor.Identity;
using BravoNor.Matchmaking;
using BravoNor.NetworkRequest;
using BravoNor.Social;
using strange.extensions.signal.impl;
using BravoNor.Multiplayer.Networking;
using WebRequest = BravoNor.Multiplayer.Networking.WebRequest;
using WebRequestFactory = BravoNor.Multiplayer.Networking.WebRequestFactory;

namespace BravoNor.PVP
{
    public class SyncPvpDataCommand : TimedCommand
    {
        public const string PVP_DATA_URL = "/pvp/v1/playerPvpData";

        [Inject]
        public WebRequestFactory WebRequestFactory { private get; set; }

        [Inject(WebRequestProcessorNamedType.AuthChecked)]
        public WebRequestProcessor WebRequestProcessor { private get; set; }

        [Inject]
        public PvpDataService PvpDataService { private get; set; }

        [Inject]
        public ServerEnvironment ServerEnvironment { private get; set; }

        [Inject]
        public SyncRequest SyncRequest { private get; set; }

        protected override void OnExecute()
        {
            // Keeps the command alive while the request is in flight; both callbacks end with
            // Release to balance it.
            Retain();

            // This is plain concatenation of the base URL and "/pvp/v1/playerPvpData", with no
            // separator added.
            var url = string.Format("{0}{1}", ServerEnvironment.GetBaseMultiplayerUrl(), PVP_DATA_URL);
            var request = WebRequestFactory.CreateSerializedJsonGetRequest<PvpData>(url, HandleSuccess, HandleFailure);
            WebRequestFactory.AddAuthTokenHeaders(request);
            WebRequestFactory.AddVersionsHeaders(request);

            WebRequestProcessor.Process(request);
        }

        private void HandleFailure(ServerErrorResponseDto obj)
        {
            SyncRequest.OnCompletion(false);
            Release();
        }

        private void HandleSuccess(PvpData pvpData)
        {
            // The data is stored before completion is reported, so listeners notified through
            // OnCompletion can read the updated data.
            PvpDataService.UpdatePvpData(pvpData);
            SyncRequest.OnCompletion(success: true);
            Release();
        }
    }
}
