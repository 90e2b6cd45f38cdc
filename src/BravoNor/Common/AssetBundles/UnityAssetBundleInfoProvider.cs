/*
 * Reports the loaded asset version and the server content version, both read from the shared
 * Game.CurrentAssetVersion state on every call.
 */
using BravoNor.Multiplayer.Config;

namespace BravoNor.Common.AssetBundles
{
    public class UnityAssetBundleInfoProvider : AssetBundleInfoProvider
    {
        public string GetLoadedVersion()
        {
            return Game.CurrentAssetVersion.Version;
        }

        public string GetServerContentVersion()
        {
            return Game.CurrentAssetVersion.ServerVersion;
        }
    }
}
