/*
 * Looks up a remote config key naming a reward table, then returns that table's weighted reward
 * items from a JSON asset keyed by table name. If the configured name is absent from the asset, it
 * logs a warning and falls back to the default table.
 */
using ChannelNames = BravoNor.Engine.LogChannels;
using System.Collections.Generic;
using BravoNor.Engine;
using BravoNor.Engine.Data;
using BravoNor.Game;
using BravoNor.Common;

namespace BravoNor.Supersonic
{
    public class IncentivizedAdsRewardTableProvider : IIncentivizedAdsRewardTableProvider
    {
        private const string REWARD_TABLE_GATS_KEY = "ad_reward_config_key";
        /// <summary>
        /// Same string as GatsRewardIdProvider.DEFAULT_REWARD_ID.
        /// </summary>
        private const string DEFAULT_REWARD_TABLE_NAME = "default_reward_table";

        [Inject]
        public JsonClassDeserializationWrapper JsonSerializer { private get; set; }

        [Inject]
        public StringLoader StringLoader { private get; set; }

        [Inject]
        public GatsClientInterface GatsClient { private get; set; }

        [Inject]
        public ChannelLogger ChannelLogger { private get; set; }

        /// <summary>
        /// The table name comes from remote config and the tables from a bundled JSON asset that is
        /// reloaded and parsed on every call.
        /// </summary>
        public List<AdWeightedRewardItemDto> GetAdRewardTable()
        {
            // The default applies only when remote config lacks the key; a configured name that
            // the asset lacks is caught at the lookup below.
            var rewardTableName = GatsClient.GetStringProperty(REWARD_TABLE_GATS_KEY, DEFAULT_REWARD_TABLE_NAME);
            var rewardTableJson = StringLoader.Load("DataAssets/Ads/ad_reward_config");
            // The asset's top level must be an object of table name to item array, such as
            // {"default_reward_table": [...]}.
            var deserializedJson = JsonSerializer.Deserialize<Dictionary<string, List<AdWeightedRewardItemDto>>>(rewardTableJson);

            if (deserializedJson.ContainsKey(rewardTableName))
            {
                return deserializedJson[rewardTableName];
            }

            ChannelLogger.LogWarning(ChannelNames.ADS, string.Format("Could not find ad reward table specified in GATS: {0}. Defaulting to {1}", rewardTableName, DEFAULT_REWARD_TABLE_NAME));
            // Throws KeyNotFoundException if the asset has no "default_reward_table" entry.
            return deserializedJson[DEFAULT_REWARD_TABLE_NAME];
        }
    }
}
