using UnityEngine;
using BravoNor.Common.AssetBundles;

namespace BravoNor.AssetBundles {
    /// <summary>
    /// Uniquely identifies a download request for a group of asset bundles.
    /// Not to be confused with an individual download request, of which there can be many in one request.
    /// </summary>
    public class AssetBundleDownloadRequest
    {
        /// <summary>
        /// Describes one group download; all fields are set by the caller.
        /// </summary>
        public string AssetBundleGroupName;
        public Common.AssetBundleUriCreatorInterface UriCreator;
        public int MaxDownloads;
        public Worker Worker;
        public bool QuitOnFailure;
        public bool StageOnly;
        public bool DontCheckNetwork;

        /// <summary>
        /// Defaults to an empty callback so it can be invoked without a null check.
        /// </summary>
        public AssetBundleDownloader.AbCompleteCallback OnDownloadComplete = () => {}; // optional

        //string representation for logging
        public override string ToString()
        {
			return string.Format("AssetBundleGroupName: {0}, UriCreator: {1}, MaxDls: {2}, NonCritReq: {3}, StageOnly: {4}, DontCheckNetwork:{5}", AssetBundleGroupName, UriCreator, MaxDownloads, QuitOnFailure, StageOnly, DontCheckNetwork);
        }
    }
}
