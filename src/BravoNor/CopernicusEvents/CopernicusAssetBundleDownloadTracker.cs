/*
 * Turns content-download signals into asset-download analytics events and sends them through a
 * dispatch signal. Initialize must run after injection, because it creates the event factory and
 * attaches the four handlers. A manifest download start snapshots the stopwatch. The completion
 * handler later reads the elapsed time since that snapshot. Manifest errors and bundle failures
 * share one handler, and a flag limits them to one error event. The flag is cleared again when a
 * new manifest download starts or a non-streaming bundle download begins.
 */
using BravoNor.ContentDelivery;
using BravoNor.Common;
using BravoNor.CopernicusEvents;
using BravoNor.Utilities;
using strange.extensions.signal.impl;

namespace BravoNor.CopernicusEvents
{
    public class CopernicusAssetBundleDownloadTracker
    {
        [Inject]
        public ManifestDownloadStartSignal ManifestDownloadStartSignal { private get; set; }

        [Inject] 
        public AssetBundleDownloadBeginSignal AssetBundleDownloadBeginSignal { private get; set; }

        [Inject]
        public AssetBundleDownloadFailedSignal AssetBundleDownloadFailedSignal { private get; set; }

        [Inject]
        public AllAssetBundleDownloadsFinishedSignal AllAssetBundleDownloadsFinishedSignal { private get; set; }

        [Inject]
        public ManifestDownloadErrorSignal ManifestDownloadErrorSignal { private get; set; }

        [Inject]
        public SendCopernicusAssetBundleDownloadEventSignal SendCopernicusAssetBundleDownloadEventSignal { private get; set; }

        [Inject]
        public IReachabilityDetector NetworkReachabilityDetector { private get; set; }

        [Inject]
        public Stopwatch Stopwatch { private get; set; }

        /// <summary>
        /// Created in Initialize. Every handler uses it, so no handler may run before Initialize.
        /// </summary>
        private CopernicusAssetBundleDownloadEventFactory CopernicusAssetBundleDownloadEventFactory;
        /// <summary>
        /// Starts false. It is set once an error event is sent and cleared by the two start
        /// handlers.
        /// </summary>
        private bool HasSentErrorMessage;

        public void Initialize()
        {
            CopernicusAssetBundleDownloadEventFactory = new CopernicusAssetBundleDownloadEventFactory();

            ManifestDownloadStartSignal.AddListener(HandleAssetBundleManifestDownloadStarted);

            AssetBundleDownloadBeginSignal.AddListener(HandleAssetBundleDownloadsStarted);

            AllAssetBundleDownloadsFinishedSignal.AddListener(HandleAssetBundleDownloadsFinished);

            ManifestDownloadErrorSignal.AddListener(HandleDownloadError);
            AssetBundleDownloadFailedSignal.AddListener(HandleDownloadError);
        }

        /// <summary>
        /// The snapshot taken here is the start point for the duration in
        /// HandleAssetBundleDownloadsFinished. If this handler never runs, that duration is
        /// measured from an earlier snapshot.
        /// </summary>
        private void HandleAssetBundleManifestDownloadStarted()
        {
            Stopwatch.SnapshotTime();

            HasSentErrorMessage = false;

            CopernicusAssetBundleDownloadEvent metricsValues = CopernicusAssetBundleDownloadEventFactory.CreateEventForManifestDownloadStart(Game.CurrentAssetVersion.Version, NetworkReachabilityDetector.IsOnWifi);

            SendCopernicusAssetBundleDownloadEventSignal.Dispatch(metricsValues);
        }

        /// <summary>
        /// The first failure after a reset is reported and later ones are dropped. For example, a
        /// manifest error followed by three bundle failures sends one event.
        /// </summary>
        private void HandleDownloadError(AssetBundleDownloadErrorEventArgs errorArgs)
        {
            if (CanSendErrorMessage())
            {
                CopernicusAssetBundleDownloadEvent metricsValues = CopernicusAssetBundleDownloadEventFactory.CreateEventForDownloadFailure(Game.CurrentAssetVersion.Version,
                    NetworkReachabilityDetector.IsOnWifi, errorArgs.Uri, errorArgs.ErrorMessage, errorArgs.ErrorCode);
                
                SendCopernicusAssetBundleDownloadEventSignal.Dispatch(metricsValues);

                HasSentErrorMessage = true;
            }
        }

        /// <summary>
        /// Loads served from streaming assets send no event and leave the error flag unchanged.
        /// </summary>
        private void HandleAssetBundleDownloadsStarted(BravoNor.Application.AssetBundleDownloadBeginArgs args)
        {
            if (!args.LoadingFromStreamingAssets)
            {
                HasSentErrorMessage = false;

                CopernicusAssetBundleDownloadEvent metricsValues = CopernicusAssetBundleDownloadEventFactory.CreateEventForAssetBundleDownloadStart(Game.CurrentAssetVersion.Version, NetworkReachabilityDetector.IsOnWifi);

                SendCopernicusAssetBundleDownloadEventSignal.Dispatch(metricsValues);
            }
        }

        /// <summary>
        /// The elapsed time is scaled by 1000 and truncated to an int, so 2.5 becomes 2500. This
        /// handler neither checks nor resets the error flag.
        /// </summary>
        private void HandleAssetBundleDownloadsFinished(int downloadedBundleCount, long totalBytes)
        {
            CopernicusAssetBundleDownloadEvent metricsValues = CopernicusAssetBundleDownloadEventFactory.CreateEventForAssetBundleDownloadComplete(Game.CurrentAssetVersion.Version,
                NetworkReachabilityDetector.IsOnWifi, (int)(Stopwatch.GetElapsedTime() * 1000f), downloadedBundleCount, totalBytes);

            SendCopernicusAssetBundleDownloadEventSignal.Dispatch(metricsValues);
        }

        private bool CanSendErrorMessage()
        {
            return !HasSentErrorMessage;
        }
    }
}
