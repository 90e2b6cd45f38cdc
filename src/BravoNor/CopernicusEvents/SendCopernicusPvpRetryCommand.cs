/*
 * Reports a PvP server error to the ErrorLogging table. The injected error response and the
 * current matchmaking ticket form a payload, which the merger-and-sender sends with the PvP
 * sampling key provider. Unlike the other senders here, it starts from an empty Hashtable rather
 * than a base payload.
 */
using System.Collections;
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.Engine;
using BravoNor.Engine.Dtos;
using BravoNor.Multiplayer.Networking;
using BravoNor.PVP;

namespace BravoNor.CopernicusEvents
{
    public class SendCopernicusPvpRetryCommand : HeroesCommand
    {
        private const string RESPONSE_CODE_KEY = "ResponseCode";
        private const string URL_KEY = "URL";
        /// <summary>
        /// MatchID is filled from the matchmaking ticket, not from a match id.
        /// </summary>
        private const string GAMEID_KEY = "MatchID";
        private const string ERROR_DETAIL_KEY = "ErrorDetail";
        private const string ERROR_CODE_KEY = "ErrorCode";
        private const string ERROR_DEBUG_KEY = "ErrorDebug";
        
        public SendCopernicusPvpRetryCommand() { }
        
        [Inject]
        public CopernicusDataMergerAndSender CopernicusDataMergerAndSender { private get; set; }
        
        [Inject]
        public ServerErrorResponseDto ServerErrorDto { private get; set; }

        [Inject]
        public PvpModel PvpModel { private get; set; }
        
        [Inject]
        public PvpSamplingKeyProvider SamplingKeyProvider { private get; set; }

        public override void Execute()
        {
            // ErrorCode is sent in its string form, while the other values are sent as given.
            Hashtable payload = new Hashtable
            {
                { RESPONSE_CODE_KEY, ServerErrorDto.StatusCode },
                { URL_KEY, ServerErrorDto.RequestedUrl },
                { GAMEID_KEY, PvpModel.MatchmakingTicket },
                { ERROR_DETAIL_KEY, ServerErrorDto.ErrorDetail },
                { ERROR_DEBUG_KEY, ServerErrorDto.ErrorDebug },
                { ERROR_CODE_KEY, ServerErrorDto.ErrorCode.ToString() }
            };
            
            CopernicusDataMergerAndSender.Send(CopernicusTables.ErrorLogging, payload, SamplingKeyProvider);
        }
    }
}
