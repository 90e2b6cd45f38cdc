/*
 * Maps an ad placement name to a reward table id, using a mapping string read from the GATS
 * property SupersonicPlacementRewardMappings. The string is fetched and parsed once, on the first
 * call with a non-blank placement name, and the resulting dictionary is cached for the life of the
 * instance. Blank names, unmapped names and a failed parse all resolve to default_reward_table.
 */
using ChannelNames = BravoNor.Engine.LogChannels;
using System;
using System.Collections.Generic;
using BravoNor.Common;
using BravoNor.Engine;
using BravoNor.Game;

namespace BravoNor.Supersonic
{
    public class GatsRewardIdProvider : IRewardIdProvider
    {
        public const string PLACEMENT_REWARD_ID_MAPPINGS_GATS_KEY = "SupersonicPlacementRewardMappings";
        public const string DEFAULT_REWARD_ID = "default_reward_table";

        [Inject]
        public GatsClientInterface GatsClient { private get; set; }

        [Inject]
        public ChannelLogger ChannelLogger { private get; set; }

        /// <summary>
        /// Null until the first lookup and never reassigned after that, so this instance does not
        /// pick up a later change to the GATS value.
        /// </summary>
        private Dictionary<string, string> PlacementRewardIdMappings;

        public string GetRewardIdForPlacement(string placementName)
        {
            // Whitespace-only names count as blank, but the lookup below uses the untrimmed name,
            // so " A" and "A" are different keys.
            if (placementName == null || placementName.Trim() == string.Empty)
            {
                ChannelLogger.LogWarning(ChannelNames.ADS, "Placement name specified was empty or null.");
                return DEFAULT_REWARD_ID;
            }

            if (PlacementRewardIdMappings == null)
            {
                string gatsValue = GatsClient.GetStringProperty(PLACEMENT_REWARD_ID_MAPPINGS_GATS_KEY, null);

                try
                {
                    PlacementRewardIdMappings = ParseMappings(gatsValue);
                }
                catch (ArgumentException)
                {
                    PlacementRewardIdMappings = new Dictionary<string, string>()
                    {
                        { placementName, DEFAULT_REWARD_ID }
                    };
                }
            }

            if (!PlacementRewardIdMappings.ContainsKey(placementName))
            {
                ChannelLogger.LogWarning(ChannelNames.ADS, "Placement name specified was not found in the reward mappings: " + placementName);
                return DEFAULT_REWARD_ID;
            }

            return PlacementRewardIdMappings[placementName];
        }

        //Example: SupersonicPlacementRewardMappings : "SPK_UIV_HOUSE_REW=ad_reward;SPK_UIM_DOUBLE=multi_ad_reward"
        private Dictionary<string, string> ParseMappings(string mappingsString)
        {
            if (mappingsString == null)
            {
                ChannelLogger.LogWarning(ChannelNames.ADS, "Placement-Reward mappings string was null.");
                throw new ArgumentNullException();
            }

            // Splits on ';' and then on '=', dropping empty pieces. "A=x;;B=y;" gives {A: x, B:
            // y}, while "A=x=z" (three tokens) or "A=" (one token) throws and the whole string is
            // rejected. An empty string yields an empty dictionary, which sends every placement to
            // the default. Spaces are kept, so "A = x" maps "A " to " x".
            var placementsToRewardTables = mappingsString.Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            var parsedMappings = new Dictionary<string, string>();

            foreach (var placementToRewardTable in placementsToRewardTables)
            {
                var pairedValues = placementToRewardTable.Split("=".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                if (pairedValues.Length != 2)
                {
                    ChannelLogger.LogWarning(ChannelNames.ADS, "Expected 2 tokens in GATS assignment value; but saw " + pairedValues.Length);
                    throw new ArgumentException();
                }

                var placementName = pairedValues[0];
                var rewardName = pairedValues[1];

                if (string.IsNullOrEmpty(placementName))
                {
                    ChannelLogger.LogWarning(ChannelNames.ADS, "Invalid GATS assignment value; key was " + (placementName ?? "<null>"));
                    throw new ArgumentException();
                }

                if (string.IsNullOrEmpty(rewardName))
                {
                    ChannelLogger.LogWarning(ChannelNames.ADS, "Invalid GATS assignment value; value was " + (rewardName ?? "<null>"));
                    throw new ArgumentException();
                }

                parsedMappings.Add(placementName, rewardName);
            }
            return parsedMappings;
        }
    }
}
