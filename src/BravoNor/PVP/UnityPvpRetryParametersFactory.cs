using BravoNor.Cheats;
using BravoNor.Common;
using BravoNor.Multiplayer.Networking;
using UnityEngine;

namespace BravoNor.PVP
{
    public class UnityPvpRetryParametersFactory : PvpRetryParametersFactory
    {
        public const string PVP_SEND_PLAY_RETRY_COUNT_KEY = "pvpSendPlayRetryCount";
        public const string PVP_SEND_PLAY_RETRY_DELAY_KEY = "pvpSendPlayRetryDelay";
        public const string PVP_POLL_RETRY_COUNT_KEY = "pvpPollRetryCount";
        public const string PVP_POLL_RETRY_DELAY_KEY = "pvpPollRetryDelay";
        /// <summary>
        /// Fallbacks used when the property is not set: 3 retries and 5 seconds between retries.
        /// </summary>
        public const int DEFAULT_RETRY_COUNT = 3;
        public const float DEFAULT_RETRY_DELAY = 5f;
        
        [Inject]
        public DebugConfig CheatsConfig { private get; set; } 

        [Inject]
        public GatsClientInterface Gats { private get; set; }
        
        /// <summary>
        ///   Retry parameters that control how many times we retry polling and how long we wait between retries.
        /// </summary>
        public RetryParameters GetPlayPollingRetryParameters()
        {
            return new RetryParameters
            {
                RetryCount = Gats.GetIntegerProperty(PVP_POLL_RETRY_COUNT_KEY, DEFAULT_RETRY_COUNT),
                RetryDelay = Gats.GetFloatProperty(PVP_POLL_RETRY_DELAY_KEY, DEFAULT_RETRY_DELAY),
                ForcedRetryCount = CheatsConfig.ForcedPvpPollingRetries
            };
        }
        
        /// <summary>
        ///   Retry parameters that control how many times we retry sending a play action and how long we wait between retries.
        /// </summary>
        public RetryParameters GetPlaySendingRetryParameters()
        {
            return new RetryParameters
            {
                RetryCount = Gats.GetIntegerProperty(PVP_SEND_PLAY_RETRY_COUNT_KEY, DEFAULT_RETRY_COUNT),
                RetryDelay = Gats.GetFloatProperty(PVP_SEND_PLAY_RETRY_DELAY_KEY, DEFAULT_RETRY_DELAY),
                ForcedRetryCount = CheatsConfig.ForcedPvpSendingRetries
            };
        }
    }
}
