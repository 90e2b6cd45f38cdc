/*
 * Loads the bootstrap asset bundles from streaming assets. It reads the stored manifest version
 * and asks ManifestUpdater to update from streaming-assets URIs. When a different version comes
 * back, it loads that paths manifest, gives it to the path provider and the bundle heap, and
 * requests the bootstrap bundle group. The new version is written only after those bundles finish.
 * The command stays retained the whole time, and any failure throws.
 */
using BravoNor.Common;
using BravoNor.Common.AssetBundles;
using BravoNor.Engine;
using BravoNor.Game;
using BravoNor.Multiplayer.Networking;
using BravoNor.Utilities;
using BravoNor.AssetBundles;
using BravoNor.Application;

namespace BravoNor.ContentDelivery
{
    public class PrepareFromStreamingAssetsBootstrapCommand : TimedCommand
    {
        [Inject] public ChannelLogger Logger { private get; set; }
        [Inject] public StreamingAssetsUriCreator StreamingAssetsUriCreator { private get; set; }

        [Inject] public ManifestUpdater ManifestUpdater { private get; set; }
        [Inject] public ManifestVersion ManifestVersion { private get; set; }
        [Inject] public AssetPathsManifestLoader AssetPathsManifestLoader { private get; set; }
        [Inject] public AssetPathProviderInterface AssetPathProvider { private get; set; }
        [Inject] public AssetBundleHeap AssetBundleHeap { private get; set; }
        [Inject] public AssetBundleDownloader AssetBundleDownloader { private get; set; }

        private int? ExistingVersion;
        private int NewVersion;

        /// <summary>
        /// Runs the base failure handling and then throws, so a failed manifest or paths-manifest
        /// load stops the flow instead of going on without bootstrap assets.
        /// </summary>
        public override void Fail()
        {
            base.Fail();
            throw new System.Exception("Prep-from-bootstrap failed. This build is unusable.");
        }

        protected override void OnExecute()
        {
            // Read before the update starts so it can be compared with the version the updater
            // reports.
            ExistingVersion = ManifestUpdater.GetCurrentManifestVersion();

            Retain();

            ManifestUpdater.CompleteSignal.AddListener(OnManifestUpdateComplete);
            ManifestUpdater.UpdateManifest(StreamingAssetsUriCreator);
        }

        private void OnManifestUpdateComplete(int? newVersion, AssetBundleDownloadErrorEventArgs args)
        {
            // Removed first so this handler runs at most once for this command.
            ManifestUpdater.CompleteSignal.RemoveListener(OnManifestUpdateComplete);

            if (newVersion == null)
            {
                Logger.LogError("RESOURCE_LOADING", $"ManifestUpdateError: from {args.Uri} - {args.ErrorCode}, {args.ErrorMessage}");
                Fail();
                return;
            }

            NewVersion = newVersion.Value;

            // A stored 5 and a reported 5 release the command without loading anything. With no
            // stored version the comparison uses 0, so any reported version other than 0 goes
            // ahead.
            if (NewVersion == (ExistingVersion??0))
            {
                Logger.LogDebug("RESOURCE_LOADING", "Cached manifest is newer than the one in streaming assets");
                Release();
                return;
            }

            Logger.LogDebug("RESOURCE_LOADING", $"Version updated successfully");

            AssetPathsManifest assetPathsMap = AssetPathsManifestLoader.LoadManifest(NewVersion);
            if (assetPathsMap == null)
            {
                Logger.LogError("RESOURCE_LOADING", $"AssetPathsManifest failed");
                Fail();
                return;
            }
            AssetPathProvider.SetAssetPathsManifest(assetPathsMap);
            AssetBundleHeap.AssetPathsManifest = assetPathsMap;
            Logger.LogDebug("RESOURCE_LOADING", $"AssetPathsManifest (version:{NewVersion}) loaded successfully.");

            // Up to four bundles download from streaming assets at a time. The version write and
            // Release happen only in OnDownloadComplete, so an unfinished copy leaves the previous
            // version stored.
            AssetBundleDownloader.RequestBundles(new AssetBundleDownloadRequest
            {
                AssetBundleGroupName = "bootstrap",
                UriCreator = StreamingAssetsUriCreator,
                MaxDownloads = 4,
                Worker = new WwwWorker(),
                OnDownloadComplete = () =>
                {
                    ManifestVersion.Write("" + NewVersion);
                    Release();
                }
            });
        }
    }
}
