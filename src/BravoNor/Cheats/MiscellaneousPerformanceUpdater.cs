/*
 * Shows the number of loaded asset bundles and the streaming-audio copy duration in the cheats
 * view. UpdateData only refreshes the bundle count, while the audio duration is read straight from
 * the shared AutomationServerData each time UpdateView runs.
 */
using BravoNor.AutomationServer;
using BravoNor.Common;
using BravoNor.CopernicusEvents;

namespace BravoNor.Cheats
{
	public class MiscellaneousPerformanceUpdater : PerformanceUpdater
	{
		private readonly CheatsPerformanceMetricsView View;
		private readonly AutomationServerData AutomationData;
		private readonly AssetBundleHeap AssetBundleHeap;

		private int NumLoadedBundles;

		public MiscellaneousPerformanceUpdater(CheatsPerformanceMetricsView view, AutomationServerData automationData, AssetBundleHeap assetBundleHeap)
		{
			View = view;
			AutomationData = automationData;
			AssetBundleHeap = assetBundleHeap;
		}

		public void UpdateData()
		{
			NumLoadedBundles = AssetBundleHeap.GetNumLoadedBundles();
		}

		public void UpdateView()
		{
			View.AudioCopyFromAssetBundlesText.text = AutomationData.CopyStreamingAudioFromAssetBundleDuration.ToString();
			View.UpdateText(View.NumLoadedBundles, NumLoadedBundles.ToString());
		}
	}
}
