/*
 * Records the last known asset, bundle and server versions as strings under three fixed preference
 * keys.
 */
namespace BravoNor.Game
{
    public class AssetBundlePlayerPrefsSetter
    {
        public const string LAST_KNOWN_ASSET_VERSION_KEY = "LastKnownAssetVersion";
        public const string LAST_KNOWN_BUNDLE_VERSION_KEY = "LastKnownBundleVersion";
        public const string LAST_KNOWN_SERVER_VERSION_KEY = "LastKnownServerVersion";

        readonly PlayerPrefsInterface PlayerPrefsInterface;

        public AssetBundlePlayerPrefsSetter(PlayerPrefsInterface playerPrefsInterface)
        {
            this.PlayerPrefsInterface = playerPrefsInterface;
        }

        /// <summary>
        /// Writes all three keys first, then calls Save once.
        /// </summary>
        public void Set(string currentAssetVersion, string bundleVersion, string serverVersion)
        {
            PlayerPrefsInterface.SetString(LAST_KNOWN_ASSET_VERSION_KEY, currentAssetVersion);
            PlayerPrefsInterface.SetString(LAST_KNOWN_BUNDLE_VERSION_KEY, bundleVersion);
            PlayerPrefsInterface.SetString(LAST_KNOWN_SERVER_VERSION_KEY, serverVersion);
            PlayerPrefsInterface.Save();
        }
    }
}
