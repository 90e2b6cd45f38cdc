/*
 * Answers bundle questions from the manifest's map of extensionless asset paths to bundle info. Bn
 * gives the bundle name, and Ex the suffix that turns the key into the name to load from the
 * bundle. Until a manifest is set, every query logs an error.
 */
using UnityEngine;
using BravoNor.Engine;

namespace BravoNor.Common
{
	public class AssetBundlePathProvider : AssetPathProviderInterface
	{
		[Inject]
		public ChannelLogger Logger { private get; set; }

		System.Collections.Generic.Dictionary<string, BundleInfo> BundleNamesByAssetPath = null;

		public void SetAssetPathsManifest(AssetPathsManifest manifest)
		{
			// The manifest's map is held, not copied, so later changes to it show up here; no
			// manifest leaves the provider not ready.
			BundleNamesByAssetPath = manifest != null ? manifest.AssetPathsMap : null;
		}

		public bool Ready
		{
			get
			{
				return BundleNamesByAssetPath != null;
			}
		}

		[Profiled]
		public string AssetPathToBundleName(string assetPath)
		{
		  if (BundleNamesByAssetPath == null)
		  {
			  Logger.LogError("RESOURCE_LOADING", string.Format("Called AssetPathToBundleName before AssetPathsManifest loaded for {0}", assetPath));
			  // Before a manifest is set, this returns a non-empty marker string, not the empty
			  // string used for unknown paths.
			  return "ERROR: CALLED BEFORE MANIFEST LOADED";
		  }

		  string correctName = string.Empty;

		  BundleInfo name;	
		  if (BundleNamesByAssetPath.TryGetValue(assetPath, out name))
		  {
			correctName = name.Bn;
		  }

		  return correctName;
		}

		[Profiled]
		public string AssetPathToUsableAssetName(string assetPath)
		{
		  if (BundleNamesByAssetPath == null)
		  {
			  Logger.LogError("RESOURCE_LOADING", string.Format("Called AssetPathToUsableAssetName before AssetPathsManifest loaded for {0}", assetPath));
			  return "ERROR: CALLED BEFORE MANIFEST LOADED";
		  }

		  string correctName = string.Empty;

		  BundleInfo name;	
		  if (BundleNamesByAssetPath.TryGetValue(assetPath, out name))
		  {
			// With key "Assets/Ship/Hull" and an Ex of ".prefab", this gives
			// "Assets/Ship/Hull.prefab".
			correctName = (assetPath + name.Ex);
		  }

		  return correctName;
		}

		[Profiled]
		public bool IsAssetBundled(string assetPathNoExtension)
		{
			if (BundleNamesByAssetPath == null)
			{
			   Logger.LogError("RESOURCE_LOADING", string.Format("Called IsAssetBundled before AssetPathsManifest loaded for {0}", assetPathNoExtension));
			   return false;
			}

			// Presence of the key in the map is the only test; the bundle name stored for it is
			// not checked here.
			if (BundleNamesByAssetPath.ContainsKey(assetPathNoExtension)) 
			{
				return true;
			}
			return false;
		}
	}
}
