/*
 * Stops background downloading and shows a spinner until the AssetBundleDownloader reports
 * completion. It does nothing when the BackgroundDownloader is not busy.
 */
using BravoNor.Application;
using BravoNor.Common.AssetBundles;
using BravoNor.ContentDelivery;
using BravoNor.Engine;
using BravoNor.NetworkRequest;

namespace BravoNor.Common
{
    public class StopBackgroundDownloadCommand : TimedCommand
    {
        [Inject]
        public BackgroundDownloader BackgroundDownloadMonster { private get; set; }

        [Inject]
        public AssetBundleDownloader AssetBundleDownloader { private get; set; }

        [Inject]
        public ShowBackgroundNetworkRequestSpinnerSignal ShowBackgroundNetworkRequestSpinnerSignal { private get; set; }

        [Inject]
        public HideBackgroundNetworkRequestSpinnerSignal HideBackgroundNetworkRequestSpinnerSignal { private get; set; }

        [Inject]
        public ChannelLogger Logger { private get; set; }
        
        protected override void OnExecute()
        {
            if (BackgroundDownloadMonster.Busy == false)
            {
                Logger.LogVerbose("DOWNLOADS", "BackgroundDownloadMonster isn't busy, nothing to stop.");
                return;
            }

            ShowBackgroundNetworkRequestSpinnerSignal.Dispatch();
            // OnDownloadComplete hides the spinner and releases this command. It is the only place
            // the command is released after a stop.
            AssetBundleDownloader.AddDownloadCompleteCallback(OnDownloadComplete);
            BackgroundDownloadMonster.Stop();
            // Retain keeps the command alive until the completion callback arrives.
            Retain();
        }

        private void OnDownloadComplete()
        {
            HideBackgroundNetworkRequestSpinnerSignal.Dispatch();
            Release();
        }
    }
}
