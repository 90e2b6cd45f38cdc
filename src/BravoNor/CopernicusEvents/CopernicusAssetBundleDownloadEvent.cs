/*
 * A plain data record for one asset-bundle download event; EventType tells which of the other
 * fields the factory filled.
 */
namespace BravoNor.CopernicusEvents
{
	public class CopernicusAssetBundleDownloadEvent
	{
		public string AssetBundleUrlPath;
		public int DownloadDurationMilliseconds;
		public int DownloadCount;
		public long DownloadSizeBytes;
		public bool OnWifi;
		public string ErrorMessage;
		public int ErrorCode;
		public string AssetBundleVersion;
		public string EventType;
	}
}
