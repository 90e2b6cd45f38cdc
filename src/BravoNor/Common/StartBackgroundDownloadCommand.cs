/*
 * Decides whether to start background bundle downloading. It skips when the configured concurrency
 * is zero or less, or when the "all_bundles" group is already cached. Otherwise it starts the
 * BackgroundDownloader, either immediately or after the user confirms a Wi-Fi prompt. The command
 * stays retained only while that prompt waits for a tap.
 */
using BravoNor.Application;
using BravoNor.ContentDelivery;
using BravoNor.Engine;
using BravoNor.Utilities;

using System;

using UnityEngine;

namespace BravoNor.Common
{
    public class StartBackgroundDownloadCommand : TimedCommand
    {
        [Inject]
        public BackgroundDownloader BackgroundDownloadMonster { private get; set; }

        [Inject]
        public AssetBundleDownloadManagerConfigurationProviderInterface DownloadConfiguration { private get; set; }

        [Inject]
        public AssetBundleCacheInterface AssetBundleCacheInterface { private get; set; }

        [Inject]
        public NimbleNetwork NimbleNetwork { private get; set; }

        [Inject]
        public LocalizationMapper LocalizationMapper { private get; set; }

        [Inject]
        public ShowGenericMessageBoxSignal ShowGenericMessageBoxSignal { private get; set; }

        [Inject]
        public ScreenLoader ScreenLoader { private get; set; }

        [Inject]
        public ChannelLogger Logger { private get; set; }

        protected override void OnExecute()
        {
            // Check GATS configuraiton
            int maxConcurrency = DownloadConfiguration.GetMaximumSimultaneousBackgroundDownloads();
            // A negative concurrency is treated the same as zero and skips the download.
            if (maxConcurrency <= 0)
            {
                Logger.LogVerbose("DOWNLOADS", "Skipping background download because GATS background downloads value is set to zero.");
                return;
            }

            bool hasAllAssetBundles = AssetBundleCacheInterface.IsGroupCached("all_bundles");
            if (hasAllAssetBundles)
            {
                Logger.LogVerbose("DOWNLOADS", string.Format("Bundle group '{0}' already exists in cache; skipping background download.",
                    "all_bundles"));
                return;
            }

            // The prompt appears only when Wi-Fi is off and IsUserOnline is true. Any other
            // network status starts the download directly, without asking.
            if (NimbleNetwork.IsNetworkWifi() == false && IsUserOnline())
            {
                PromptUserToConnectToWifiWithCallback(BackgroundDownloadMonster.Start);
            }
            else
            {
                BackgroundDownloadMonster.Start();
            }
        }

        private void PromptUserToConnectToWifiWithCallback(Action onConfirmCallback)
        {
            // Retain keeps the command alive until the button is tapped. With no tap, neither
            // Start nor Release ever runs.
            Retain();
            GenericMessageBoxParameters parameters = new GenericMessageBoxParameters
            {
                ButtonText = LocalizationMapper.TranslateString("ASSET_BUNDLE_DOWNLOAD_CONFIRM2"),
                MessageText = LocalizationMapper.TranslateString("ASSET_BUNDLE_DOWNLOAD_WARNING2"),
                OnButtonTapped = () =>
                {
                    // The top screen is popped before the download starts, then the command is
                    // released.
                    ScreenLoader.PopScreen();
                    onConfirmCallback();
                    Release();
                },
                ShowBackground = false
            };
            ShowGenericMessageBoxSignal.Dispatch(parameters);
        }

        private bool IsUserOnline()
        {
            NimbleBridge_Network.NimbleBridge_Network_Status networkStatus = NimbleNetwork.GetNetworkStatus();
            // Both STATUS_OK and STATUS_DEAD count as online here.
            return networkStatus == NimbleBridge_Network.NimbleBridge_Network_Status.STATUS_OK ||
                networkStatus == NimbleBridge_Network.NimbleBridge_Network_Status.STATUS_DEAD;
        }
    }
}
