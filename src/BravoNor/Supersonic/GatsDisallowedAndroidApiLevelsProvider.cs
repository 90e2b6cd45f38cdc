/*
 * Reads a semicolon-separated list of Android API levels from a GATS string property, falling back
 * to "17;18", and parses it into integers for the ads code to exclude.
 */
using System.Collections.Generic;
using BravoNor.Common;
using BravoNor.Engine;

namespace BravoNor.Supersonic
{
    public class GatsDisallowedAndroidApiLevelsProvider : IDisallowedAndroidApiLevelsProvider
    {
        public const string INCENTIVIZED_ADS_DISALLOWED_ANDROID_VERSIONS_GATS_KEY = "IncentivizedAdsDisallowedAndroidVersions";
        public const string DEFAULT_DISALLOWED_ANDROID_VERSIONS = "17;18";

        [Inject]
        public GatsClientInterface GatsClient
        {
            private get;
            set;
        }

        [Inject]
        public ChannelLogger ChannelLogger
        {
            private get;
            set;
        }

        public ICollection<int> GetDisallowedApiLevels()
        {
            var disallowedVersionsString = GatsClient.GetStringProperty(INCENTIVIZED_ADS_DISALLOWED_ANDROID_VERSIONS_GATS_KEY, DEFAULT_DISALLOWED_ANDROID_VERSIONS);
            // Empty entries are dropped, so "17;;18;" yields just 17 and 18.
            var disallowedVersionsStrings = disallowedVersionsString.Split(";".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);

            var disallowedVersions = new List<int>();
            foreach (var disallowedVersionsStr in disallowedVersionsStrings)
            {
                int result;
                // Unparseable entries are logged and skipped, so "17;x" gives [17] plus one
                // warning, and the remaining values are still used.
                if (int.TryParse(disallowedVersionsStr, out result))
                {
                    disallowedVersions.Add(result);
                }
                else
                {
                    ChannelLogger.LogWarning("ADS", "Could not parse disallowed Android API Level read from GATS: " + disallowedVersionsStr);
                }
            }

            return disallowedVersions;
        }
    }
}
