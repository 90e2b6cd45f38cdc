/*
 * A serializable list of FTUE asset entries, each pairing a GUID with the asset path last known
 * for it.
 */
using System.Collections.Generic;

namespace BravoNor.ContentDelivery
{
	[System.Serializable]
	public class FtueAssets
	{
		public FtueAssets(List<AssetIdInfo> assetIds)
		{
			AssetIds = assetIds;
		}

		[System.Serializable]
		public class AssetIdInfo
		{
			public string Guid;
			public string LastKnownAssetPath;
		}

		public List<AssetIdInfo> AssetIds;
	}
}
