/*
 * Builds download events for four stages, each filling only the fields that stage needs. Manifest
 * start and bundle start carry the version and the Wi-Fi flag. Completion adds duration, count and
 * size, and failure adds URL, message and code.
 */
namespace BravoNor.CopernicusEvents
{
	public class CopernicusAssetBundleDownloadEventFactory
	{
		public CopernicusAssetBundleDownloadEvent CreateEventForManifestDownloadStart(string assetBundleVersion, bool onWifi)
		{
			return new CopernicusAssetBundleDownloadEvent { EventType = "Manifest", AssetBundleVersion = assetBundleVersion, OnWifi = onWifi };
		}

		public CopernicusAssetBundleDownloadEvent CreateEventForAssetBundleDownloadStart(string assetBundleVersion, bool onWifi)
		{
			return new CopernicusAssetBundleDownloadEvent { EventType = "Bundles", AssetBundleVersion = assetBundleVersion, OnWifi = onWifi };
		}

		public CopernicusAssetBundleDownloadEvent CreateEventForAssetBundleDownloadComplete(string assetBundleVersion, bool onWifi, int downloadDurationMilliseconds, int downloadedBundleCount, long downloadSizeBytes)
		{
			return new CopernicusAssetBundleDownloadEvent
			{
				EventType = "Complete",
				AssetBundleVersion = assetBundleVersion,
				DownloadDurationMilliseconds = downloadDurationMilliseconds,
				DownloadCount = downloadedBundleCount,
				DownloadSizeBytes = downloadSizeBytes,
				OnWifi = onWifi
			};
		}

		/// <summary>
		/// Fields that a factory method does not set keep their defaults, so a failure event
		/// reports zero duration, count and size.
		/// </summary>
		public CopernicusAssetBundleDownloadEvent CreateEventForDownloadFailure(string assetBundleVersion, bool onWifi, string assetBundleUrl, string errorMessage, int errorCode)
		{
			return new CopernicusAssetBundleDownloadEvent
			{
				EventType = "Failure",
				AssetBundleVersion = assetBundleVersion,
				OnWifi = onWifi,
				AssetBundleUrlPath = assetBundleUrl,
				ErrorMessage = errorMessage,
				ErrorCode = errorCode
			};
		}
	}
}
