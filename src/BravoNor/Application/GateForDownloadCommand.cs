/*
 * Abstract base for commands that hold the game behind a download screen until a named bundle
 * group is available. OnExecute first replaces the screen stack with the reusable download screen.
 * It then either returns at once, when offline with the group cached, or retains itself and
 * requests the group. On completion it restores the sleep timeout, dispatches the shared complete
 * signal, records the all-bundles mark if that group was downloaded, and releases. Subclasses
 * supply BundleGroupName and may wrap OnExecute, as DownloadAllBundlesCommand does to skip the
 * gate.
 */
#region Using Statements

using FullSerializer;
using BravoNor.Application;
using BravoNor.AssetBundles;
using BravoNor.Common.AssetBundles;
using BravoNor.Common;
using BravoNor.ContentDelivery;
using BravoNor.Engine;
using BravoNor.UI;
using BravoNor.Utilities;
using UnityEngine;

#endregion // Using Statements

namespace BravoNor.Application
{
    //--------------------------------------
    //------------- public class -------------
    //-------------------------------------------
    public abstract class GateForDownloadCommand : TimedCommand
    {
        /// <summary>
        /// Used for the cache check, the download request and the comparison that decides whether
        /// to set the all-bundles mark.
        /// </summary>
        protected abstract string BundleGroupName { get; }

        //===============================================
        //=============== Private Properties ===============
        //=============================================
        [Inject]
        public NimbleNetwork NimbleNetwork { private get; set; }
        [Inject]
        public AssetBundleDownloader AssetBundleDownloader { private get; set; }
        [Inject]
        public AssetBundleCacheInterface BundleCache { private get; set; }
        [Inject]
        public AssetBundleDownloadCompleteSignal DownloadCompleteSignal { private get; set; }
        [Inject]
        public AssetBundleDownloadManagerConfigurationProviderInterface DownloadConfiguration { private get; set; }
        [Inject]
        public AssetBundleUriCreatorInterface UriCreator { private get; set; }
        [Inject]
        public ScreenLoader ScreenLoader { private get; set; }
        [Inject]
        public PrefabListLoadableScreen DownloadScreen { private get; set; }
        [Inject]
        public PlayerPrefsProvider PlayerPrefs { protected get; set; }
        [Inject]
        public ChannelLogger Logger { protected get; set; }

        /// <summary>
        /// The sleep timeout from before the download. The completion callback restores it.
        /// </summary>
        protected int DefaultSleepTimeout;

        //=============================================
        //=============== Protected Methods ===============
        //=============================================
        protected override void OnExecute()
        {
            DownloadScreen.Name = "ReusableDownloadScreen";
            DownloadScreen.ScreenConfig = new ScreenConfig()
            {
                UseFade = true,
                HudConfig = new TopHudConfig()
                {
                    DisallowInteraction = true,
                    ShowChatIcon = false,
                    ShowGemCount = false,
                    ShowQuestsMarker = false,
                    ShowSettingsButton = false,
                    ShowFreeGemsButton = false
                }
            };
            DownloadScreen.PrefabPaths.Add("Bootstrap/ReusableDownloadScreen");
            // The screen is shown before the offline check, so it also appears on the cached
            // early-return path.
            ScreenLoader.PopAllAndShow(DownloadScreen);

            // Going offline alone does not skip the gate. An offline device without the group
            // cached still sends the request.
            bool offline = !NimbleNetwork.IsNetworkStatusOk();
            // This path neither retains the command nor dispatches DownloadCompleteSignal. The
            // command completes as soon as OnExecute returns.
            if (offline && BundleCache.IsGroupCached(BundleGroupName))
            {
                Logger.LogVerbose("DOWNLOADS", "GateForDownloadCommand: Offline, but group is cached so proceeding.");
                return;
            }

            Logger.LogVerbose("DOWNLOADS", "GateForDownloadCommand: Sending bundle request.");
            // Paired with the Release in DismissScreen, which runs only from the completion
            // callback.
            Retain();

            DefaultSleepTimeout = Screen.sleepTimeout;
            Screen.sleepTimeout = SleepTimeout.NeverSleep;

            AssetBundleDownloadRequest request = new AssetBundleDownloadRequest
            {
                AssetBundleGroupName = BundleGroupName,
                UriCreator = UriCreator,
                MaxDownloads = DownloadConfiguration.GetMaximumSimultaneousForegroundDownloads(),
                Worker = new BestHttpWorker
                {
                    Timeout = DownloadConfiguration.GetDownloadTimeout()
                },
                OnDownloadComplete = (() =>
                {
                    // Dispatching the complete signal also triggers the memorial and any skip
                    // waiters. The mark is set only once the all-bundles group has downloaded.
                    Screen.sleepTimeout = DefaultSleepTimeout;
                    DownloadCompleteSignal.Dispatch();
                    // Only the all-bundles group sets the mark, so finishing a smaller group does
                    // not make DownloadAllBundlesCommand skip later.
                    if (BundleGroupName == AssetBundleConstants.ALL_BUNDLES)
                    {
                        PlayerPrefs.SetBool("PassedDownloadAllBundlesMark", true);
                    }
                    DismissScreen();
                })
            };
            AssetBundleDownloader.RequestBundles(request);
        }

        /// <summary>
        /// This only releases the command. It does not pop the download screen shown earlier.
        /// </summary>
        void DismissScreen()
        {
            Release();
        }
    }
}
