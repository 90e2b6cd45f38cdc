/*
 * Event data for asset bundle downloads: one class carries the URI, byte size and loaded bundle of
 * a finished download, the other the URI, message and code of a failed one. The error class sorts
 * failures into disk or network errors by message text.
 */
using System;

namespace BravoNor.Common
{
    public class AssetBundleDownloadCompleteEventArgs : EventArgs
    {
        public AssetBundleDownloadCompleteEventArgs(string uri, long downloadSizeBytes, UnityEngine.AssetBundle bundle)
        {
            Uri = uri;
            DownloadSizeBytes = downloadSizeBytes;
            AssetBundle = bundle;
        }

        public string Uri { get; private set; }
        public UnityEngine.AssetBundle AssetBundle { get; private set; }
        public long DownloadSizeBytes { get; private set; }
    }

    public class AssetBundleDownloadErrorEventArgs : EventArgs
    {
        /// <summary>
        /// errorCode defaults to 0 when the caller has no code.
        /// </summary>
        public AssetBundleDownloadErrorEventArgs(string uri, string errorMessage, int errorCode = 0)
        {
            Uri = uri;
            ErrorMessage = errorMessage;
            ErrorCode = errorCode;
        }

        public string Uri { get; private set; }
        public string ErrorMessage { get; private set; }
        public int ErrorCode { get; private set; }

        public AssetBundleErrorType GetErrorTypeFromMessage()
        {
            // Only a message containing "Failed to decompress" is a disk error; every other
            // message counts as a network error. ErrorMessage must not be null, since Contains is
            // called on it.
            if (ErrorMessage.Contains("Failed to decompress"))
            {
                return AssetBundleErrorType.DiskError;
            }

            return AssetBundleErrorType.NetworkError;
        }
    }
}
