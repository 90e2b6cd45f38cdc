/*
 * Holds a bundle's name and version hash. Setting the name also derives a local file-system name
 * in which two lowercase segments are recapitalized.
 */
using System;
using UnityEngine;

namespace BravoNor.Common
{
	public class AssetBundleInfo
	{
		public AssetBundleInfo(string assetBundleName, Hash128 versionHash)
		{
			AssetBundleName = assetBundleName;
			VersionHash = versionHash;
		}

		private string AssetBundleNameField;
		public string AssetBundleName
		{
			get
			{
				return AssetBundleNameField;
			}
			set
			{
				AssetBundleNameField = value;
				// Replace is case-sensitive, so only the exact lowercase forms "boards" and
				// "carddata" change. A null name throws here.
				LocalFileSystemAssetBundleName = value.Replace("boards", "Boards").Replace("carddata", "CardData");
			}
		}

		public string LocalFileSystemAssetBundleName
		{
			get;
			private set;
		}

		public Hash128 VersionHash
		{
			get;
			private set;
		}
	}
}
