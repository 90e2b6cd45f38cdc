/*
 * Supplies the asset bundle downloader's settings: concurrency limits and the timeout come from
 * the injected client's integer and float properties with fallback constants, the endpoint from an
 * environment-scoped property, and the asset version from shared static state. Every getter
 * queries at call time, so nothing is cached here and property changes show up on the next call.
 */
using BravoNor.Game;

namespace BravoNor.Common
{
    /// <summary>
    /// Reads download limits, timeout and endpoint from GATS properties, using the defaults below
    /// when a property is missing.
    /// </summary>
    public class GatsAssetBundleDownloadManagerConfigurationProvider : AssetBundleDownloadManagerConfigurationProviderInterface
    {
        private const string ASSET_BUNDLES_ENDPOINT_PROPERTY_KEY = "AssetBundlesEndpoint";

        private const string MAX_FOREGROUND_DOWNLOADS_KEY = "MaxConcurrentDownloads_Standard";
        private const string MAX_BACKGROUND_DOWNLOADS_KEY = "MaxConcurrentBackgroundDownloads_Standard";
        private const int DEFAULT_ALLOWED_SIMULTANEOUS_DOWNLOAD_COUNT = 2;
        private const int DEFAULT_ALLOWED_SIMULTANEOUS_BACKGROUND_DOWNLOAD_COUNT = 1;

        private const string DOWNLOAD_TIMEOUT_KEY = "AssetBundleDownloadTimeout";
        private const float DEFAULT_DOWNLOAD_TIMEOUT = 30.0f;

        /// <summary>
        /// Set by injection; every getter except GetAssetVersion dereferences it, so calling one
        /// before injection throws.
        /// </summary>
        [Inject]
        public GatsClientInterface GatsClient { private get; set; }

        /// <summary>
        /// Foreground and background limits are read from separate keys, so each pool can be tuned
        /// on its own.
        /// </summary>
        public int GetMaximumSimultaneousForegroundDownloads()
        {
            return GatsClient.GetIntegerProperty(MAX_FOREGROUND_DOWNLOADS_KEY, DEFAULT_ALLOWED_SIMULTANEOUS_DOWNLOAD_COUNT);
        }

        public int GetMaximumSimultaneousBackgroundDownloads()
        {
            return GatsClient.GetIntegerProperty(MAX_BACKGROUND_DOWNLOADS_KEY, DEFAULT_ALLOWED_SIMULTANEOUS_BACKGROUND_DOWNLOAD_COUNT);
        }

        public float GetDownloadTimeout()
        {
            return GatsClient.GetFloatProperty(DOWNLOAD_TIMEOUT_KEY, DEFAULT_DOWNLOAD_TIMEOUT);
        }

        public string GetServerEndpointUri()
        {
            // Null when the environment has no endpoint property.
            return GatsClient.GetEnvironmentStringProperty( ASSET_BUNDLES_ENDPOINT_PROPERTY_KEY, null );
        }

        /// <summary>
        /// Unlike the other getters, this reads a static value rather than a GATS property.
        /// </summary>
        public string GetAssetVersion()
        {
            // Null until a version handler has run.
            return CurrentAssetVersion.Version;
        }
    }
}
