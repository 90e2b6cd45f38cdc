/*
 * Adds two asset-bundle entries to a debug menu. One is a toggle that starts off and forwards each
 * change straight to the download-info signal. The other is an action that cleans the bundle cache
 * and logs whether that succeeded.
 */
using BravoNor.ContentDelivery;
using BravoNor.Utilities;

namespace BravoNor.Application
{
	public class AssetBundleDebugEntrySetBuilder : DebugEntrySetBuilder
	{
		public AssetBundleDebugEntrySetBuilder() {}

		[Inject]
		public AssetBundleDownloadDebugInfoSignal DebugSignal { private get; set; }

		[Inject]
		public AssetBundleCacheInterface BundleCache { private get; set; }

		[Inject]
		public Engine.ChannelLogger ChannelLogger { private get; set; }

		public void AddEntries(DebugMenuEntrySet entrySet)
		{
			entrySet.AddToggleEntry("Asset Bundle/Show Download Info", false, DebugSignal.Dispatch);
			entrySet.AddActionEntry("Asset Bundle/Clean Cache", CleanCache);
		}

		private void CleanCache()
		{
			bool cleanSuccess = BundleCache.CleanCache();
			// This logs at warning level on the ASSET_TASK channel, for example "Clean success:
			// False".
			ChannelLogger.LogWarning("ASSET_TASK", string.Format("Clean success: {0}", cleanSuccess));
		}
	}
}
