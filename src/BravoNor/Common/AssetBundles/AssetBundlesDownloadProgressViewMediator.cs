/*
 * Keeps the download screen in step with the manifest and bundle downloads. Signals set a
 * manifest-failure flag, fill the debug fields and destroy the screen once all bundles finish.
 * Each frame, Update polls the downloader, shows or hides the retry button to match whether a
 * retry is needed, and pushes progress. A retry click sends the manifest retry signal while the
 * manifest is missing or failed, and otherwise asks the downloader to retry bundles.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using BravoNor.ContentDelivery;
using BravoNor.Utilities;
using strange.extensions.mediation.impl;

namespace BravoNor.Common.AssetBundles
{
	public class AssetBundlesDownloadProgressViewMediator : Mediator
	{
		/// <summary>
		/// These are localization keys passed to TranslateString, not display text.
		/// </summary>
		private const string INSUFFICIENT_DISK_ERROR_TEXT = "INSUFFICIENT_DISK_ERROR_TEXT";
		private const string ASSET_BUNDLE_DOWNLOAD_ERROR_TEXT = "ASSET_BUNDLE_DOWNLOAD_ERROR_TEXT";

		[Inject] 
		public AssetBundlesDownloadProgressView View { private get; set; }

		[Inject] 
		public ObjectLifecycleManager Euthanizer { private get; set; }

		[Inject]
		public RetryManifestDownloadSignal RetryManifestDownloadSignal { private get; set; }

		[Inject]
		public ManifestDownloadErrorSignal ManifestDownloadErrorSignal { private get; set; }

		[Inject]
		public ManifestDownloadCompleteSignal ManifestDownloadCompleteSignal { private get; set; }

		[Inject] 
		public AssetBundleDownloadCompleteSignal DownloadCompleteSignal { private get; set; }

		[Inject] 
		public AssetBundleDownloadDebugInfoSignal DebugSignal { private get; set; }

		[Inject]
		public AssetBundleDownloader AssetBundleDownloader { private get; set; }

		[Inject]
		public AssetPathProviderInterface AssetPathProvider {private get; set;}

		private AssetBundlesDownloadProgressDebugViewController DebugViewController;
		
		/// <summary>
		/// Set by a manifest error signal and cleared only when a retry click dispatches a manifest
		/// retry.
		/// </summary>
		private bool HaveManifestDownloadFailure;

		[Inject]
		public LocalizationMapper LocalizationMapper { private get; set; }

		public override void OnRegister()
		{
			DebugViewController = new AssetBundlesDownloadProgressDebugViewController(View);
			
			// Register signal events
			ManifestDownloadErrorSignal.AddListener(OnManifestDownloadError);
			ManifestDownloadCompleteSignal.AddListener(OnManifestDownloadComplete);
			DownloadCompleteSignal.AddListener(OnAllAssetBundleDownloadsComplete);

			DebugSignal.AddListener(ShowDebugInfo);

			View.RetryButtonListener.ButtonClicked += OnRetryButtonClicked;

			View.ShowDebugInfo(false);

			base.OnRegister();
		}

		public void Update()
		{
			bool needsRetry = HaveManifestDownloadFailure || AssetBundleDownloader.NeedsRetry();
			// The button's active state stands for whether the retry UI is on screen.
			bool showingRetry = View.RetryButton.activeSelf;

			if (needsRetry && !showingRetry)
			{
				// Runs once per transition, because the button is active afterwards. A manifest
				// error shows the button itself, so this path is not taken for that case.
				OnError();
			}
			else if (!needsRetry && showingRetry)
			{
				View.HideRetryButton();
			}

			if (AssetBundleDownloader.IsDownloadingBundles())
			{
				View.SetFillPercentage(AssetBundleDownloader.GetDownloadPercentage());
			}
		}

		private void OnError()
		{
			List<string> errors = AssetBundleDownloader.GetErrorMessages();
			// Any message containing "Disk full" selects the disk-space text; otherwise the
			// generic download error text is used.
			string errorTextKey = ContainsOutOfDiskSpaceError(errors) ? INSUFFICIENT_DISK_ERROR_TEXT : ASSET_BUNDLE_DOWNLOAD_ERROR_TEXT;
			View.RetryText.text = LocalizationMapper.TranslateString(errorTextKey);
			// The view keeps only the first 1024 characters of the joined messages.
			View.ErrorText = string.Join("\n", errors.ToArray());

			View.ShowRetryButton();
		}

		private void OnRetryButtonClicked(object sender, EventArgs e)
		{
			View.HideRetryButton();

			// A manifest retry is needed when the last manifest attempt failed or no manifest has
			// reached the path provider yet. Clearing the flag first stops the next Update from
			// showing the button again.
			if (HaveManifestDownloadFailure || !AssetPathProvider.Ready)
			{
				HaveManifestDownloadFailure = false;
				RetryManifestDownloadSignal.Dispatch();
			}
			else
			{
				AssetBundleDownloader.Retry();
			}
		}

		private bool ContainsOutOfDiskSpaceError(IEnumerable<string> errors)
		{
			return errors.Any(item => item.Contains("Disk full"));
		}

		private void ShowDebugInfo(bool show)
		{
			View.ShowDebugInfo(show);
		}

		public override void OnRemove()
		{
			ManifestDownloadErrorSignal.RemoveListener(OnManifestDownloadError);
			ManifestDownloadCompleteSignal.RemoveListener(OnManifestDownloadComplete);
			DownloadCompleteSignal.RemoveListener(OnAllAssetBundleDownloadsComplete);

			DebugSignal.RemoveListener(ShowDebugInfo);

			base.OnRemove();
		}

		private void OnManifestDownloadError(AssetBundleDownloadErrorEventArgs e)
		{
			HaveManifestDownloadFailure = true;
			DebugViewController.OnManifestDownloadError(e);
			View.ShowRetryButton();
		}

		private void OnManifestDownloadComplete()
		{
			DebugViewController.OnManifestDownloadComplete();
		}

		private void OnAllAssetBundleDownloadsComplete()
		{
			// Destroys the whole screen object through the lifecycle manager once every bundle has
			// downloaded.
			Euthanizer.Destroy(View.gameObject);
		}
	}
}
