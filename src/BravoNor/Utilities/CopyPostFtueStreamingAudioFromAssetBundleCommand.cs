/*
 * Timed commands that copy audio bank files out of an asset bundle into the AkInitializer cache
 * directory; each subclass only names the bundle. A version file in that directory is compared
 * with the bundle's cached version. When the file is missing or differs, the bytes of each
 * TextAsset in the bundle are written out and the new version is stored. When the preference flag
 * does not skip the step, the elapsed time is recorded for the automation server.
 */
using System;
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.Engine;
using strange.extensions.signal.impl;
using BravoNor.AutomationServer;
using UnityEngine;
using System.IO;
using strange.extensions.command.api;

namespace BravoNor.Utilities
{
	public class InstallPostFtueStreamingAudioSignal : Signal
	{
	}

	public abstract class CopyStreamingAudioFromAssetBundleCommand : TimedCommand
	{
		[Inject]
		public AssetBundleHeap AssetBundleHeap { private get; set; }

		[Inject]
		public ChannelLogger Logger { private get; set; }

		[Inject]
		public AutomationServerData AutomationServerData { private get; set; }

		[Inject]
		public AssetBundleCacheInterface CachingInterface { private get; set; }

		protected abstract string StreamingBankBundle { get; }

		protected override void OnExecute()
		{
			if (AssetBundlePrefs.DisableStreamingAudioCopy)
			{
				return;
			}

			float startTime = Time.realtimeSinceStartup;
			if (ShouldCopyStreamingBanks())
			{
				CopyStreamingBanks();
			}

			AutomationServerData.CopyStreamingAudioFromAssetBundleDuration = Time.realtimeSinceStartup - startTime;
		}

		private string GetVersionFileName()
		{
			// The version file sits beside the copied banks. For "audio/streaming_banks" it is the
			// cache directory path followed by "streaming_banks_version". A name with no slash
			// gives LastIndexOf -1, so the whole name is used.
			int nameStart = StreamingBankBundle.LastIndexOf('/') + 1;
			return AkInitializer.GetCacheDirectoryPath() + StreamingBankBundle.Substring(nameStart) + "_version";
		}

		private bool ShouldCopyStreamingBanks()
		{
			if (!File.Exists(GetVersionFileName()))
			{
				return true;
			}

			string oldVersion = File.ReadAllText(GetVersionFileName());
			string newVersion = GetVersion();

			// Any text difference counts as a change, including "-1" for an uncached bundle. The
			// copy then returns before writing a version, so it is attempted again on each run.
			return oldVersion != newVersion;
		}

		private string GetVersion()
		{
			int? version = CachingInterface.GetCachedVersion(StreamingBankBundle);

			if (!version.HasValue)
			{
				Logger.LogError("AUDIO", string.Format("Streaming audio bank couldn't be copied because it was not cached: {0}", StreamingBankBundle));
				// The missing version is returned as text, so the string comparison above still
				// works.
				return (-1).ToString();
			}

			return version.Value.ToString();
		}

		private void CopyStreamingBanks()
		{
			int? version = CachingInterface.GetCachedVersion(StreamingBankBundle);
			if(!version.HasValue) {
				Logger.LogWarning("AUDIO", string.Format("Skipping copying from {0} because the bundle isn't cached!", StreamingBankBundle));
				return;
			}

			// The bundle is loaded through the heap, and the load is paired with the ReleaseBundle
			// call after copying.
			AssetBundle bundle = AssetBundleHeap.GetBundle(StreamingBankBundle, AssetBundleHeap.LoadingPermission.Allowed);
			if(bundle == null)
			{
				Logger.LogError("AUDIO", "Couldn't load streaming banks asset bundle!");
				return;
			}

			string[] assetPaths = bundle.GetAllAssetNames();

			// Each asset is loaded as a TextAsset. Assets of any other type become null and are
			// logged and skipped in CopyAssetsToCache.
			CopyAssetsToCache(assetPaths, (string asset) => bundle.LoadAsset(asset) as TextAsset);

			AssetBundleHeap.ReleaseBundle(StreamingBankBundle);

			// The version is written last, so an exception while copying leaves the old version
			// file in place and the copy is attempted again next time.
			File.WriteAllText(GetVersionFileName(), GetVersion());
		}

		private void CopyAssetsToCache(string[] assetPaths, Func<string, TextAsset> loadFn)
		{
			string targetLocation = AkInitializer.GetCacheDirectoryPath();
			Directory.CreateDirectory(targetLocation);

			for (int i = 0; i < assetPaths.Length; i++)
			{
				TextAsset bytes = loadFn.Invoke(assetPaths[i]);
				// Unity's bool conversion treats both a null and a destroyed Object as false.
				if (!bytes)
				{
					Logger.LogError("AUDIO", string.Format("Couldn't load TextAsset for {0}", assetPaths[i]));
					continue;
				}

				// The directory and file name are joined by plain concatenation, so the cache
				// directory path must end in a separator. For example, "a/b/foo.wem.bytes" becomes
				// the cache directory path followed by "foo.wem".
				string filePath = targetLocation + Path.GetFileNameWithoutExtension(assetPaths[i]);

				Logger.LogVerbose("AUDIO", string.Format("Copying {0} to {1}", assetPaths[i], filePath));

				File.WriteAllBytes(filePath, bytes.bytes);
			}
		}
	}

	public class CopyFtueStreamingAudioCommand : CopyStreamingAudioFromAssetBundleCommand
	{
		protected override string StreamingBankBundle { get { return "audio/ftue_streaming_banks"; } }
	}

	public class CopyPostFtueStreamingAudioCommand : CopyStreamingAudioFromAssetBundleCommand
	{
		protected override string StreamingBankBundle { get { return "audio/streaming_banks"; } }
	}
}
