/*
 * Unpacks the bundles shipped inside the app's streaming assets by sending one bundle request that
 * reads from local paths instead of the network. The command retains itself so the command
 * sequence waits, frees loaded bundles and keeps the screen awake. The request's completion
 * callback then restores the saved sleep timeout and releases the command.
 */
#region Using Statements

using BravoNor.AssetBundles;
using BravoNor.Common;
using BravoNor.Common.AssetBundles;

#endregion // Using Statements

namespace BravoNor.Application
{
    //--------------------------------------
    //------------- public class -------------
    //-------------------------------------------
    public class ExtractAllStreamingAssetsBundlesCommand : TimedCommand
    {
        //===============================================
        //=============== Private Properties ===============
        //=============================================
        [Inject]
        public AssetBundleHeap AssetBundleHeap { private get; set; }
        [Inject]
        public AssetBundleDownloader AssetBundleDownloader { private get; set; }
        [Inject]
        public StreamingAssetsUriCreator StreamingAssetsUriCreator { private get; set; }
        [Inject]
        public AssetBundleDownloadManagerConfigurationProviderInterface DownloadConfiguration { private get; set; }

        /// <summary>
        /// Holds the sleep timeout from before extraction. It is written in OnExecute and read back
        /// in the completion callback, so it is saved before the request is sent.
        /// </summary>
        protected int DefaultSleepTimeout;

        //=============================================
        //=============== Protected Methods ===============
        //=============================================
        protected override void OnExecute()
        {
            // Retain comes before RequestBundles because the completion callback calls Release;
            // without it the sequence would move on before extraction ends.
            Retain();

            AssetBundleHeap.SoftUnloadAllLoadedBundles();
            DefaultSleepTimeout = UnityEngine.Screen.sleepTimeout;
            // NeverSleep keeps the device awake while the bundles are extracted.
            UnityEngine.Screen.sleepTimeout = UnityEngine.SleepTimeout.NeverSleep;

            // Unpacks every bundle shipped in streaming assets through the local URI creator;
            // QuitOnFailure is set on this request.
            AssetBundleDownloadRequest request = new AssetBundleDownloadRequest
            {
                AssetBundleGroupName = "all_bundles",
                QuitOnFailure = true,
                UriCreator = StreamingAssetsUriCreator,
                MaxDownloads = DownloadConfiguration.GetMaximumSimultaneousForegroundDownloads(),
                Worker = new WwwWorker
                {
                    Timeout = DownloadConfiguration.GetDownloadTimeout()
                },
                OnDownloadComplete = (() =>
                {
                    // Only the sleep timeout is restored here; unused assets are not unloaded,
                    // unlike in the first-time-experience download.
                    UnityEngine.Screen.sleepTimeout = DefaultSleepTimeout;
                    Release();
                })
            };
            AssetBundleDownloader.RequestBundles(request);
        }
    }
}
