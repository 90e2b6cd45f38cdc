/*
 * Runs a download worker as a coroutine that keeps taking items from the AssetBundleDownloader
 * until none are left. Each item is fetched in one of two ways: Windows asset bundles with a file
 * URI are copied on a thread-pool thread, and everything else goes through the WWW path. The
 * chosen download enumerator is stepped inside this coroutine. The worker stops early once a
 * download invokes its callback, and in every case it ends by calling downloader.OnWorkerFinished.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using BravoNor.Application;
using BravoNor.Common;
using BravoNor.Common.AssetBundles;

using UnityEngine;

namespace BravoNor.AssetBundles
{
    public class WorkerDownloadInfo
    {
        public string Uri;
        public string Name;
        public int Version;
        public bool IsAssetBundle;
        /// <summary>
        /// The file-copy path invokes this with the item and a null second argument once the copy
        /// succeeds.
        /// </summary>
        public Action<WorkerDownloadInfo, string> OnItemDownloaded;
    }

    public partial class WwwWorker : Worker
    {
        public float Timeout = 30.0f;

        public virtual IEnumerator Start(AssetBundleDownloader downloader)
        {
            while (true)
            {
                // A null result means the queue is empty, which ends this worker.
                WorkerDownloadInfo downloadInfo = downloader.GetBundleToDownload();
                if (downloadInfo == null)
                {
                    break;
                }

                // This flag is set only by the callback handed to the chosen download. In the
                // file-copy path that callback runs only when the copy fails, so one failure stops
                // this worker after the current item.
                bool isDone = false;

                Uri uri = new Uri(downloadInfo.Uri);
                bool shouldDownloadWithFileTransfer = DefineReader.GetInstance().IsWindows(true) && downloadInfo.IsAssetBundle && uri.IsFile;

                IEnumerator currentDownload;
                if (shouldDownloadWithFileTransfer)
                {
                    currentDownload = DownloadUsingFileTransfer(uri, downloadInfo, downloader, () => { isDone = true; });
                }
                else
                {
                    currentDownload = DownloadUsingWWW(downloadInfo, downloader, () => { isDone = true; });
                }

                // The inner enumerator is stepped by hand and each value is re-yielded, so Unity
                // waits on whatever the download yields, such as null or a WWW, and isDone can be
                // checked afterwards.
                while (currentDownload.MoveNext())
                {
                    yield return currentDownload.Current;
                }
                if (isDone)
                {
                    break;
                }
            }
            downloader.OnWorkerFinished();
        }

        /// <summary>
        /// Yielding the WWW suspends until Unity finishes it, and only then is it disposed.
        /// </summary>
        private IEnumerator StupidIosDisposeWorkaround(WWW www)
        {
            yield return www;
            www.Dispose();
        }

        private IEnumerator DownloadUsingFileTransfer(Uri uri, WorkerDownloadInfo downloadInfo,
            AssetBundleDownloader downloader, Action onFail)
        {
            // The staging path depends on both the bundle name and its version.
            string stagingPath = AssetBundleUtilities.GetStagingPathForBundle(downloadInfo.Name, downloadInfo.Version);

            TransferDelegate del = new TransferDelegate(ExecuteTransfer);
            string failure;
            // BeginInvoke runs ExecuteTransfer on a thread-pool thread. The completion callback is
            // empty because completion is polled below.
            IAsyncResult asyncCopy = del.BeginInvoke(stagingPath, uri.LocalPath, out failure, ar => { }, null);

            // This polls once per frame so the main thread is not blocked during the copy.
            while (!asyncCopy.IsCompleted)
            {
                yield return null;
            }
            // The error string is read from EndInvoke. The out value written at BeginInvoke time
            // is not the transfer's result.
            del.EndInvoke(out failure, asyncCopy);

            if (string.IsNullOrEmpty(failure))
            {
                downloadInfo.OnItemDownloaded(downloadInfo, null);
            }
            else
            {
                downloader.OnWorkerError(downloadInfo.Uri, string.Format("Error Copying {0} : {1}",
                    uri.LocalPath, failure));
                onFail();
            }
        }

        private delegate void TransferDelegate(string sourcePath, string targetPath, out string error);

        /// <summary>
        /// Any exception is turned into a string, because an exception thrown on the pool thread
        /// would not reach the coroutine. A null error means success.
        /// </summary>
        private void ExecuteTransfer(string sourcePath, string targetPath, out string error)
        {
            error = null;
            try
            {
                AssetBundleUtilities.CopyFile(sourcePath, targetPath);
            }
            catch (Exception e)
            {
                error = e.ToString();
            }
        }
    }
}
