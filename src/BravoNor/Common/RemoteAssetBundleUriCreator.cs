/*
 * Builds remote bundle URIs by appending the bundle name to a per-platform base URI. That base is
 * built once, escaped and cached.
 */
using UnityEngine;

namespace BravoNor.Common
{
    public class RemoteAssetBundleUriCreator : AssetBundleUriCreatorInterface
    {
        [Inject]
        public AssetBundleDownloadManagerConfigurationProviderInterface ConfigurationProvider { private get; set; }

        /// <summary>
        /// Null or empty means the base URI has not been built yet.
        /// </summary>
        private string PlatformUri = null;

        private string CreateOrRetrievePlatformUri()
        {
            if (string.IsNullOrEmpty(PlatformUri) == false)
            {
                return PlatformUri;
            }

            string platformFolder = PlatformProviderFactory.CreatePlatformProvider().GetPlatformAssetBundleFolder().ToLowerInvariant();

            BravoNor.Game.CustomAssetBundleUriAsset customAssetBundleUriAsset = Resources.Load<BravoNor.Game.CustomAssetBundleUriAsset>("CustomUri");

            // A "CustomUri" resource replaces the server endpoint and drops the version segment.
            // The result is custom + "/<platform>" instead of endpoint + "/<platform>/" + version.
            if (customAssetBundleUriAsset != null)
            {
                PlatformUri = string.Format("{0}/{1}", customAssetBundleUriAsset.Uri, platformFolder);
            }
            else
            {
                PlatformUri = string.Format("{0}/{1}/{2}", ConfigurationProvider.GetServerEndpointUri(), platformFolder, ConfigurationProvider.GetAssetVersion());
            }

            // Escaping is applied once to the cached base. Bundle names appended later in
            // CreateUriForFile are not escaped.
            PlatformUri = AssetBundleHelper.EscapeUrl(PlatformUri);

            return PlatformUri;
        }

        public string CreateUriForFile(string assetBundleName)
        {
            return string.Format("{0}/{1}", CreateOrRetrievePlatformUri(), assetBundleName);
        }
    }
}
