/*
 * Picks the asset-bundle version for the running build from an AssetVersionMap. It uses the
 * association with the newest app version not above CurrentBundleVersion.Version. On success it
 * stores the asset and server versions in CurrentAssetVersion and persists them through the prefs
 * setter. When no association qualifies, it dispatches a manifest download error instead.
 */
using BravoNor.Common;
using BravoNor.ContentDelivery;
using BravoNor.Engine;

namespace BravoNor.Game
{
    public class DevAssetBundleVersionHandler: MapHandler
    {
        private readonly ChannelLogger Logger;
        private readonly AssetBundlePlayerPrefsSetter PlayerPrefsSetter;
        private readonly ManifestDownloadErrorSignal MainifestDownloadErrorSignal;

        public DevAssetBundleVersionHandler( ChannelLogger logger, AssetBundlePlayerPrefsSetter playerPrefsSetter, ManifestDownloadErrorSignal mainifestDownloadErrorSignal ) : base()
        {
            Logger = logger;
            PlayerPrefsSetter = playerPrefsSetter;
            MainifestDownloadErrorSignal = mainifestDownloadErrorSignal;
        }

        public bool Handle( AssetVersionMap map )
        {
            //For devs we only need to add the most recent AssetVersion
            var appVersion = CurrentBundleVersion.Version;
            // Nearest-not-newer matching, so a build newer than every listed app version still
            // gets the latest content.
            var assetMap = map.FindLastGoodAssociation( appVersion );
            if( assetMap == null )
            {
                MainifestDownloadErrorSignal.Dispatch( new AssetBundleDownloadErrorEventArgs( "ClientServerContentAssociations.txt", "This build is older than any available asset bundles!" ) );
                // False tells the caller no version was selected, and CurrentAssetVersion is left
                // unchanged.
                return false;
            }

            CurrentAssetVersion.Version = assetMap.AssetVersion;
            CurrentAssetVersion.ServerVersion = assetMap.ServerVersion;
            Logger.LogVerbose( "RESOURCE_LOADING", "Using asset bundle version " + CurrentAssetVersion.Version + " for app version " + appVersion );

            // Persists the chosen asset version together with the app version and server version
            // it was chosen for.
            PlayerPrefsSetter.Set( CurrentAssetVersion.Version, appVersion, assetMap.ServerVersion );
            return true;
        }
    }
}
