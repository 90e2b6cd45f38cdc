/*
 * Downloads one bundle group chosen at runtime and keeps the command alive until the downloader
 * reports completion. Before requesting, it frees memory by soft-unloading loaded bundles and
 * unloading unused assets, saves the screen sleep setting and stops the device sleeping. The
 * request uses the configured concurrency and timeout. The completion callback unloads unused
 * assets again, restores the saved sleep timeout and releases the command. No screen is shown and
 * no completion signal is dispatched here.
 */
#region Using Statements

using BravoNor.Application;
using BravoNor.AssetBundles;
using BravoNor.Common;
using BravoNor.Common.AssetBundles;
using BravoNor.Engine;
using BravoNor.UI;
using BravoNor.Utilities;
using UnityEngine;
using strange.extensions.implicitBind.api;

#endregion // Using Statements

namespace BravoNor.Application
{
    //--------------------------------------
    //------------- public class -------------
    //-------------------------------------------
    public class DownloadFtueGroupCommand : TimedCommand
    {
        //===============================================
        //=============== Private Properties ===============
        //=============================================
        [Inject]
        public AssetBundleHeap AssetBundleHeap { private get; set; }
        [Inject]
        public AssetBundleDownloader AssetBundleDownloader { private get; set; }
        [Inject]
        public AssetBundleDownloadManagerConfigurationProviderInterface DownloadConfiguration { private get; set; }
        [Inject]
        public AssetBundleUriCreatorInterface UriCreator { private get; set; }
        [Inject]
        public ResourceLoader ResourceLoader { private get; set; }
        [Inject]
        public PlayerPrefsProvider PlayerPrefs { private get; set; }

        /// <summary>
        /// The Screen.sleepTimeout value from before the download. The completion callback writes
        /// it back.
        /// </summary>
        protected int DefaultSleepTimeout;

        //=============================================
        //=============== Protected Methods ===============
        //=============================================
        protected override void OnExecute()
        {
            // Stops the command from finishing when OnExecute returns. The only Release is in the
            // completion callback, so the command stays retained until the downloader calls back.
            Retain();

            AssetBundleHeap.SoftUnloadAllLoadedBundles();
            ResourceLoader.UnloadUnusedAssets();
            // Must be read before the next line overwrites it, or the callback would restore
            // NeverSleep.
            DefaultSleepTimeout = Screen.sleepTimeout;
            Screen.sleepTimeout = SleepTimeout.NeverSleep;

            string groupToDownload = GetBundleGroupToDownload();
            AssetBundleDownloadRequest request = new AssetBundleDownloadRequest
            {
                AssetBundleGroupName = groupToDownload,
                UriCreator = UriCreator,
                MaxDownloads = DownloadConfiguration.GetMaximumSimultaneousForegroundDownloads(),
                Worker = new BestHttpWorker
                {
                    Timeout = DownloadConfiguration.GetDownloadTimeout()
                },
                OnDownloadComplete = (() =>
                {
                    ResourceLoader.UnloadUnusedAssets();
                    Screen.sleepTimeout = DefaultSleepTimeout;
                    this.Release();
                })
            };
            AssetBundleDownloader.RequestBundles(request);
        }

        /// <summary>
        /// Picks "all_bundles" when the launch preference forces a full download or when the mark
        /// key exists. Otherwise it picks "ftue_bundles".
        /// </summary>
        string GetBundleGroupToDownload()
        {
            if (AssetBundlePrefs.DownloadAllBundlesOnLaunch)
            {
                return "all_bundles";
            }

            // This checks only that the key is present, not its value, so a stored false would
            // still select all bundles.
            if (PlayerPrefs.HasKey("PassedDownloadAllBundlesMark"))
            {
                return "all_bundles";
            }

            return "ftue_bundles";
        }
    }
}
