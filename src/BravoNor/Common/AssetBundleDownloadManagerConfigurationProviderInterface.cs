/*
 * Supplies download settings: separate concurrency caps for foreground and background downloads, a
 * timeout, the server endpoint and the asset version.
 */
namespace BravoNor.Common
{
	public interface AssetBundleDownloadManagerConfigurationProviderInterface
	{
		int GetMaximumSimultaneousForegroundDownloads();
		int GetMaximumSimultaneousBackgroundDownloads();
		float GetDownloadTimeout();
		string GetServerEndpointUri();
		string GetAssetVersion();
	}
}
