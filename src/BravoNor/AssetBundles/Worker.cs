/*
 * A worker is given an AssetBundleDownloader and returns an IEnumerator that the caller steps
 * through.
 */
using System.Collections;
using BravoNor.Common.AssetBundles;

namespace BravoNor.AssetBundles
{
	public interface Worker
	{
		IEnumerator Start(AssetBundleDownloader downloader);
	}
}
