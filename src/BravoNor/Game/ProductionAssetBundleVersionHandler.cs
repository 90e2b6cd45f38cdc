/*
 * Applies a downloaded version map. It looks up the association for the current client bundle
 * version, copies its asset and server versions into CurrentAssetVersion, and passes them to the
 * player-prefs setter. When there is no association, it logs, dispatches a manifest download error
 * and reports failure.
 */
using BravoNor.Common;
using BravoNor.ContentDelivery;
using BravoNor.Engine;

namespace BravoNor.Game
{
    public class ProductionAssetBundleVersionHandler : MapHandler
    {
        private readonly ChannelLogger Logger;
        private readonly AssetBundlePlayerPrefsSetter PlayerPrefsSetter;
        private readonly ManifestDownloadErrorSignal ManifestDownloadErrorSignal;

        public ProductionAssetBundleVersionHandler(
            ChannelLogger logger,
            AssetBundlePlayerPrefsSetter playerPrefsSetter,
            ManifestDownloadErrorSignal manifestDownloadErrorSignal)
        {
            Logger = logger;
            PlayerPrefsSetter = playerPrefsSetter;
            ManifestDownloadErrorSignal = manifestDownloadErrorSignal;
        }

        public bool Handle(AssetVersionMap map)
        {
            // The bool returned here becomes Release or Fail in LoadAssetBundleVersionMapCommand.
            if (TryToSetAssetVersion(map) == true)
            {
                return true;
            }
            ManifestDownloadErrorSignal.Dispatch(new AssetBundleDownloadErrorEventArgs("ClientServerContentAssociations.txt", 
                "No matching version.", 0));
            return false;
        }

        public bool TryToSetAssetVersion(AssetVersionMap map)
        {
            string currentBundleVersion = CurrentBundleVersion.Version;
            // Lookup is by the client bundle version, and null means the map has no entry for it.
            AssetVersionAssociation association = map.FindAssociation(currentBundleVersion);
            if (association != null)
            {
                CurrentAssetVersion.Version = association.AssetVersion;
                CurrentAssetVersion.ServerVersion = association.ServerVersion;
                Logger.LogVerbose("RESOURCE_LOADING", 
                    string.Format("Using asset bundle version {0} for app version {1}", CurrentAssetVersion.Version, currentBundleVersion));

                // The argument order is asset version, client bundle version, then server version.
                PlayerPrefsSetter.Set(CurrentAssetVersion.Version, currentBundleVersion, association.ServerVersion);

                return true;
            }
            Logger.LogError("DOWNLOADS", 
                string.Format("Version {0} not found in provided map", currentBundleVersion));
            // This false return reports only a missing entry. Handle adds the error signal on top
            // of it.
            return false;
        }
    }
}
