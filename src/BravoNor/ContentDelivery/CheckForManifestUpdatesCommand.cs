/*
 * Checks for and applies asset bundle manifest updates as a timed command. The command is retained
 * until it gets a result. Offline, it succeeds if some manifest exists locally; otherwise it fails
 * and throws. Online, it subscribes to the ManifestUpdater's completion and starts an update. A
 * returned version is written to disk and the last used app version is recorded. A missing version
 * or a write failure dispatches ManifestDownloadErrorSignal and fails the command.
 */
using System;
using BravoNor;
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.Engine;
using BravoNor.Game;

namespace BravoNor.ContentDelivery
{
	public class CheckForManifestUpdatesCommand : TimedCommand
	{
		[Inject]
		public ManifestUpdater ManifestUpdater { private get; set; }

		[Inject]
		public ManifestVersion ManifestVersion { private get; set; }

		[Inject]
		public AssetBundleUriCreatorInterface UriCreator { private get; set; }

		[Inject]
		public NimbleNetwork NimbleNetwork { private get; set; }

		[Inject]
		public ManifestDownloadErrorSignal ManifestDownloadErrorSignal { private get; set; }

		[Inject]
		public ChannelLogger Logger { private get; set; }

		[Inject]
		public AppVersionTracker AppVersionTracker { private get; set; }

		protected override void OnExecute()
		{
			// Retain keeps the command alive across the async update. Every path ends in Release
			// or Fail.
			Retain();
			bool flag = !NimbleNetwork.IsNetworkStatusOk();
			if (flag)
			{
				if (ManifestUpdater.SomeManifestExistsLocally())
				{
					Release();
				}
				else
				{
					Fail();
					// Fail runs before the throw so that the command's failure is recorded first.
					throw new Exception("Not connected to the internet and without usable local manifest data.");
				}
			}
			else
			{
				ManifestUpdater.CompleteSignal.AddListener(OnManifestUpdaterComplete);
				ManifestUpdater.UpdateManifest(UriCreator);
			}
		}

		private void OnManifestUpdaterComplete(int? newVersion, AssetBundleDownloadErrorEventArgs args)
		{
			// The listener is removed first, so a later completion of the same updater doesn't
			// reach this finished command.
			ManifestUpdater.CompleteSignal.RemoveListener(OnManifestUpdaterComplete);
			if (newVersion.HasValue)
			{
				bool flag = TryWriteNewVersion(newVersion.Value);
				if (flag)
				{
					Release();
				}
				else
				{
					// A write failure is reported as a download error named after the
					// manifest_version file.
					FinishWithError(new AssetBundleDownloadErrorEventArgs(AssetBundleManifestVersionPathsProvider.MANIFEST_VERSION_FILENAME, "Couldn't write version file"));
				}
			}
			else
			{
				FinishWithError(args);
			}
		}

		private void FinishWithError(AssetBundleDownloadErrorEventArgs args)
		{
			ManifestDownloadErrorSignal.Dispatch(args);
			Fail();
		}

		private bool TryWriteNewVersion(int newVersion)
		{
			try
			{
				// The version file is written before the app version is recorded, so a failed
				// write leaves the last used version unchanged.
				ManifestVersion.Write(newVersion.ToString());
				AppVersionTracker.UpdateLastUsedAppVersion();
				return true;
			}
			catch (UnauthorizedAccessException ex)
			{
				Logger.LogError("RESOURCE_LOADING", $"Can't write new ManifestVersion because: {ex}");
				return false;
			}
		}
	}
}
