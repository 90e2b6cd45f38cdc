/*
 * Supplies the ad reward poll retry count from the GATS integer property
 * IncentivizedAdRewardPollerRetries, passing 1 as the default value.
 */
using BravoNor.Common;
using BravoNor.Game;
using BravoNor.Multiplayer;

namespace BravoNor.Supersonic
{
    public class GatsIncentivizedAdsRetryParametersProvider : IIncentivizedAdsRetryParametersProvider
    {
        public const string AD_REWARD_POLL_RETRY_COUNT_GATS_PROPERTY_NAME = "IncentivizedAdRewardPollerRetries";

        private const int DEFAULT_AD_REWARD_POLL_RETRY_COUNT = 1;

        [Inject]
        public GatsClientInterface GatsClient { private get; set; }

        public int GetRetryCount()
        {
            return GatsClient.GetIntegerProperty(AD_REWARD_POLL_RETRY_COUNT_GATS_PROPERTY_NAME, DEFAULT_AD_REWARD_POLL_RETRY_COUNT);
        }
    }
}
