/*
 * Lists the bootstrap asset bundles, pairing each fixed bundle path with its hash from the
 * AssetBundleManifest given at construction.
 */
using System.Collections.Generic;
using BravoNor.Common;
using UnityEngine;

namespace BravoNor.ContentDelivery
{
	public class BootstrapBundleInfosProvider : AssetBundleInfosProviderInterface
	{
		private readonly AssetBundleManifest Manifest;

		public BootstrapBundleInfosProvider(AssetBundleManifest manifest)
		{
			Manifest = manifest;
		}

		/// <summary>
		/// Output order follows this array. Any path added here must exist in the supplied manifest
		/// to get a meaningful hash.
		/// </summary>
		public static string[] BundlesList = new string[]
		{
			"autotagged/08b552eae82d2a54a91893bf86711a5a",
			"autotagged/0bc3916d53c101446a385bfdfac350a0",
			"autotagged/1644604adebebed459b59bc06bc892d4",
			"autotagged/1d73fc9016e84ac438f98f554e7a704d",
			"autotagged/1fc01920ff5bb264ebc6eca78070f950",
			"autotagged/2a9de134fd471467e990586650123114",
			"autotagged/39ce59a7cfa23cc40b84711a60760c50",
			"autotagged/472cafc467cbd194fb574950c846efe6",
			"autotagged/490946254e975684a8fb533cc018dae4",
			"autotagged/4b9531be89e4505499d24da302e34719",
			"autotagged/507c90a2f7e489e47b70900224657e76",
			"autotagged/6b2379f2c6ec74fdf97a9560b0d06f22",
			"autotagged/72dd90cb557fd42fb8b170740fbe166f",
			"autotagged/7d4f34e208fef9147868322d7c3a2dd5",
			"autotagged/883c3243b36af224fafb2aa60750aa5d",
			"autotagged/97aac75260e752642a467c605dcbae3e",
			"autotagged/a0620d8a921064dee86c36e95ccf5151",
			"autotagged/a4e2419c7b94c4a4f879c925c946ec11",
			"autotagged/c9216776a24014ada9bc7b2dfecce502",
			"autotagged/e155963735e3fb94d8a9aa46e621f706",
			"autotagged/e5d5acadbf08441f3b54e53a689d0233",
			"autotagged/ffa23e1389468764fa2a1ed18acf2a83",
			"bootstrap",
			"fonts/cafeteria",
			"loc/cn",
			"loc/cn_assets",
			"loc/de",
			"loc/en",
			"loc/es",
			"loc/fr",
			"loc/general",
			"loc/it",
			"loc/ja",
			"loc/ja_assets",
			"loc/ko",
			"loc/ko_assets",
			"loc/pt",
			"loc/ru",
			"loc/ru_assets",
			"loc/zh",
			"loc/zh_assets",
			"materials",
			"shaders"
		};

		/// <summary>
		/// Builds a new list eagerly on each call, with its capacity set to the array length. Each
		/// hash is looked up at the time of the call.
		/// </summary>
		public IEnumerable<AssetBundleInfo> GetAssetBundleInfos()
		{
			List<AssetBundleInfo> list = new List<AssetBundleInfo>(BundlesList.Length);
			string[] bundlesList = BundlesList;
			foreach (string text in bundlesList)
			{
				list.Add(new AssetBundleInfo(text, GetAssetBundleHash(text)));
			}
			return list;
		}

		private Hash128 GetAssetBundleHash(string assetBundlePath)
		{
			return Manifest.GetAssetBundleHash(assetBundlePath);
		}
	}
}
