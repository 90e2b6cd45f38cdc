using UnityEngine;

namespace BravoNor.Common
{
    /// <summary>
    /// Builds local URLs for bundles stored under StreamingAssets/AssetBundles.
    /// </summary>
    public class StreamingAssetsUriCreator : AssetBundleUriCreatorInterface
    {
        public string CreateUriForFile(string assetBundleName)
        {
            string uri = string.Format("{0}/AssetBundles/{1}", UnityEngine.Application.streamingAssetsPath, assetBundleName);
            if (uri.Contains("file://") == false)
            {
                uri = "file://" + uri;
            }
            return AssetBundleHelper.EscapeUrl(uri);
        }
    }
}
