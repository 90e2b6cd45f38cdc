using System;
using System.Collections;
using System.IO;

using BravoNor.Common;
using BravoNor.Common.AssetBundles;

using UnityEngine;

namespace BravoNor.AssetBundles
{
    public partial class WwwWorker
    {
        /// <summary>
        /// Downloads one item over WWW. A bundle is written to its staging path and reported with a
        /// null string; text is handed to the callback. A failure or a download that outlasts
        /// Timeout is reported to the downloader and onFail is called.
        /// </summary>
        private IEnumerator DownloadUsingWWW(WorkerDownloadInfo downloadInfo, AssetBundleDownloader downloader, Action onFail)
        {
            WWW www = new WWW(downloadInfo.Uri);
            float started = Time.realtimeSinceStartup;
            while (!www.isDone)
            {
                if (Time.realtimeSinceStartup - started > Timeout)
                {
                    downloader.OnWorkerError(downloadInfo.Uri, string.Format("Timed out after {0}s downloading {1}", Timeout, downloadInfo.Uri));
                    onFail();
                    yield break;
                }
                yield return null;
            }

            string failure = www.error;
            if (string.IsNullOrEmpty(failure) && downloadInfo.IsAssetBundle)
            {
                string stagingPath = AssetBundleUtilities.GetStagingPathForBundle(downloadInfo.Name, downloadInfo.Version);
                try
                {
                    AssetBundleUtilities.EnsureDirectoryExists(stagingPath);
                    File.WriteAllBytes(stagingPath, www.bytes);
                }
                catch (Exception e)
                {
                    failure = e.ToString();
                }
            }

            if (!string.IsNullOrEmpty(failure))
            {
                downloader.OnWorkerError(downloadInfo.Uri, string.Format("Error downloading {0} : {1}", downloadInfo.Uri, failure));
                www.Dispose();
                onFail();
                yield break;
            }

            string text = downloadInfo.IsAssetBundle ? null : www.text;
            www.Dispose();
            downloadInfo.OnItemDownloaded(downloadInfo, text);
        }
    }
}
