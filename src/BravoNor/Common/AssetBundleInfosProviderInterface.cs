/*
 * Exposes the asset bundle descriptions as a sequence for callers to iterate.
 */
using System.Collections.Generic;

namespace BravoNor.Common
{
	public interface AssetBundleInfosProviderInterface
	{
		IEnumerable<AssetBundleInfo> GetAssetBundleInfos();
	}
}
