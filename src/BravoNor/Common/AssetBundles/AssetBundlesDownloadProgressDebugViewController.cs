/*
 * Mirrors manifest download outcomes onto the debug part of the progress view. Completion sets the
 * details text and shows the success and failure counters. An error copies its message into the
 * view's error text, which truncates it.
 */
using UnityEngine;

namespace BravoNor.Common.AssetBundles
{
	public class AssetBundlesDownloadProgressDebugViewController
	{
		private readonly AssetBundlesDownloadProgressView View;

		public AssetBundlesDownloadProgressDebugViewController(AssetBundlesDownloadProgressView view)
		{
			View = view;
		}

		public void OnManifestDownloadComplete()
		{
			View.SetDownloadDetailsText("Complete!");
			View.DownloadsSucceededCountTextMeshPro.GetComponent<MeshRenderer>().enabled = true;
			View.DownloadsFailedCountTextMeshPro.GetComponent<MeshRenderer>().enabled = true;
		}

		public void OnManifestDownloadError(AssetBundleDownloadErrorEventArgs e)
		{
			View.ErrorText = e.ErrorMessage;
		}
	}
}
