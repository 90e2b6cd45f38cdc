/*
 * A struct with one public boolean field, so each assignment copies the flag.
 */
namespace BravoNor.Application
{
	public struct AssetBundleDownloadBeginArgs
	{
		public bool LoadingFromStreamingAssets;
	}
}
