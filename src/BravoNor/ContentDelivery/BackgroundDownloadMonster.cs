/*
 * Downloads all asset bundles in the background while Wi-Fi is on. Start applies the current Wi-Fi
 * status and then subscribes to changes. When Wi-Fi is on, downloader actions resume and a request
 * is sent. When it goes off during a download, the request is cancelled and actions are suspended.
 * A completed pass with errors sends a new request. A pass with no errors clears Busy and
 * unsubscribes. Stop resumes actions, cancels the request and unsubscribes. The spinner signals
 * bracket each request.
 */
using System.Collections.Generic;
using BravoNor;
using BravoNor.AssetBundles;
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.Common.AssetBundles;
using BravoNor.Engine;
using BravoNor.NetworkRequest;

namespace BravoNor.ContentDelivery
{
	public class BackgroundDownloadMonster : BackgroundDownloader
	{
		[Inject]
		public AssetBundleDownloader AssetBundleDownloader { private get; set; }

		[Inject]
		public AssetBundleDownloadManagerConfigurationProviderInterface DownloadConfiguration { private get; set; }

		[Inject]
		public AssetBundleUriCreatorInterface UriCreator { private get; set; }

		[Inject]
		public ShowBackgroundNetworkRequestSpinnerSignal ShowBackgroundNetworkRequestSpinnerSignal { private get; set; }

		[Inject]
		public HideBackgroundNetworkRequestSpinnerSignal HideBackgroundNetworkRequestSpinnerSignal { private get; set; }

		[Inject]
		public ChannelLogger Logger { private get; set; }

		[Inject]
		public WifiStatusObserver WifiEvents { private get; set; }

		public bool Busy { get; private set; }

		public void Start()
		{
			// Busy becomes true only once a request has been sent, not when Start subscribes.
			if (Busy)
			{
				Logger.LogWarning("DOWNLOADS", "Trying to start BackgroundDownloadMonster when it's already busy. Ignoring.");
				return;
			}
			WifiStatusChanged(WifiEvents.GetCurrentStatus());
			WifiEvents.AddListener(WifiStatusChanged);
		}

		private void WifiStatusChanged(WifiStatus status)
		{
			if (status == WifiStatus.On)
			{
				AssetBundleDownloader.ResumeActions();
				SendDownloadRequest();
			}
			else if (Busy)
			{
				CancelCurrentRequest();
				AssetBundleDownloader.SuspendActions();
			}
		}

		private void CancelCurrentRequest()
		{
			AssetBundleDownloader.CancelRequest();
			HideBackgroundNetworkRequestSpinnerSignal.Dispatch();
		}

		public void Stop()
		{
			// Actions are resumed before cancelling, so a downloader suspended during a Wi-Fi drop
			// isn't left suspended.
			Busy = false;
			AssetBundleDownloader.ResumeActions();
			CancelCurrentRequest();
			WifiEvents.RemoveListener(WifiStatusChanged);
		}

		private void SendDownloadRequest()
		{
			Busy = true;
			// The request only stages bundles and skips the downloader's network check, because
			// this class already gates requests on Wi-Fi status.
			AssetBundleDownloadRequest assetBundleDownloadRequest = new AssetBundleDownloadRequest
			{
				StageOnly = true,
				DontCheckNetwork = true,
				AssetBundleGroupName = "all_bundles",
				UriCreator = UriCreator,
				MaxDownloads = DownloadConfiguration.GetMaximumSimultaneousBackgroundDownloads(),
				OnDownloadComplete = OnDownloadComplete
			};
			assetBundleDownloadRequest.Worker = new BestHttpWorker
			{
				Timeout = DownloadConfiguration.GetDownloadTimeout()
			};
			AssetBundleDownloader.RequestBundles(assetBundleDownloadRequest);
			ShowBackgroundNetworkRequestSpinnerSignal.Dispatch();
		}

		private void OnDownloadComplete()
		{
			HideBackgroundNetworkRequestSpinnerSignal.Dispatch();
			List<string> errorMessages = AssetBundleDownloader.GetErrorMessages();
			// Any error message starts another full request straight away. Busy and the Wi-Fi
			// listener stay in place until a pass reports no errors.
			if (errorMessages.Count > 0)
			{
				SendDownloadRequest();
				return;
			}
			Busy = false;
			WifiEvents.RemoveListener(WifiStatusChanged);
		}
	}
}
