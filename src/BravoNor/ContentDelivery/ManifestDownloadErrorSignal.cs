/*
 * A signal carrying download error details. CheckForManifestUpdatesCommand dispatches it when a
 * manifest update fails.
 */
using BravoNor.Common;
using strange.extensions.signal.impl;

namespace BravoNor.ContentDelivery
{
	public class ManifestDownloadErrorSignal : Signal<AssetBundleDownloadErrorEventArgs>
	{
	}
}
