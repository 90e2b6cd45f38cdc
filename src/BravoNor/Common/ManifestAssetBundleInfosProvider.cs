/*
 * Turns an AssetBundleManifest into AssetBundleInfo entries, each pairing a bundle path with that
 * bundle's hash from the same manifest.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace BravoNor.Common
{
    public class ManifestAssetBundleInfosProvider : AssetBundleInfosProviderInterface
    {
        private readonly AssetBundleManifest Manifest;

        public ManifestAssetBundleInfosProvider(AssetBundleManifest manifest)
        {
            Manifest = manifest;
        }

        public IEnumerable<AssetBundleInfo> GetAssetBundleInfos()
        {
            // The LINQ query is deferred. The manifest is queried again, and new AssetBundleInfo
            // objects are built, each time the result is enumerated.
            IEnumerable<AssetBundleInfo> assetBundleInfos =
                from bundlePath in Manifest.GetAllAssetBundles()
                select new AssetBundleInfo(bundlePath, GetAssetBundleHash(bundlePath));
            return assetBundleInfos;
        }

        private Hash128 GetAssetBundleHash(string assetBundlePath)
        {
            return Manifest.GetAssetBundleHash(assetBundlePath);
        }
    }
}
