/*
 * Downloads asset-bundle files and text items over HTTP, one at a time, inside a Unity coroutine.
 * Start asks the AssetBundleDownloader for items until it returns null, and wraps each item in a
 * WaitForBestHttpRequest. That object sends its request as soon as it is built, and Unity keeps
 * waiting on it until a response callback sets Complete. A bundle is streamed into a temp file and
 * then moved to its staging path. Text is handed to OnItemDownloaded as a string. The first error
 * stops the loop, and the downloader is told when the worker is done in every case.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using System.IO;
using BestHTTP;
using BravoNor.Common;
using BravoNor.Common.AssetBundles;
using BravoNor.Engine;
using UnityEngine;

namespace BravoNor.AssetBundles
{
    public class BestHttpWorker : Worker
    {
        /// <summary>
        /// Bytes per streamed fragment handed to the response callback (10240 = 10 KiB).
        /// </summary>
        private const int STREAM_FRAGMENT_SIZE = 10240;

        public float Timeout = 15.0f;
        
        /// <summary>
        /// Custom yield instruction tied to one download. Its constructor starts the request, and
        /// its callbacks set Complete and, on failure, Error.
        /// </summary>
        class WaitForBestHttpRequest : CustomYieldInstruction
        {
            /// <summary>
            /// Stays null on success. Every failure path sets it to a non-empty message, which
            /// Start checks after the wait ends.
            /// </summary>
            public string Error;

            /// <summary>
            /// Set only by the response callbacks. Until then keepWaiting is true, so the coroutine
            /// stays suspended.
            /// </summary>
            bool Complete = false;
            readonly WorkerDownloadInfo DownloadInfo;

            /// <summary>
            /// Set only for bundle downloads, in FileDownload. Text downloads never use it.
            /// </summary>
            string TempFilePath;

            public WaitForBestHttpRequest( WorkerDownloadInfo downloadInfo )
            {
                DownloadInfo = downloadInfo;
                // A null bundle name falls back to "unknown_bundle" for the temp file only; the
                // staging path later still uses DownloadInfo.Name.
                var httpRequest = DownloadInfo.IsAssetBundle ? FileDownload( DownloadInfo.Uri, DownloadInfo.Name ?? "unknown_bundle" ) : TextDownload( DownloadInfo.Uri );
                // The request is sent during construction, so creating this object is what starts
                // the download.
                httpRequest.Send();
            }

            public override bool keepWaiting { get { return !Complete; } }

            static string FormTempPath( string abName )
            {
                // Plain concatenation with no separator added, so StagedBundleCacheDir must end
                // with one. For example, a dir ending in "staged/" and name "ui" give
                // "staged/ui.tmp".
                return String.Format( "{0}{1}.tmp", AssetBundleUtilities.StagedBundleCacheDir, abName );
            }

            HTTPRequest FileDownload( string uri, string abName )
            {
                var request = new HTTPRequest( new Uri( uri ), FileResponse );
                // With streaming on, FileResponse is called repeatedly, each time with the
                // fragments that arrived since the last call.
                request.UseStreaming = true;
                request.StreamFragmentSize = STREAM_FRAGMENT_SIZE;
                request.DisableCache = true;

                TempFilePath = FormTempPath( abName );
                AssetBundleUtilities.EnsureDirectoryExists( TempFilePath );


                // FileResponse opens the temp file in append mode, so bytes left over from an
                // earlier attempt must be removed first or they would be prepended to this
                // download.
                if ( File.Exists( TempFilePath ) )
                {
                    File.Delete( TempFilePath );
                }

                return request;
            }

            /// <summary>
            /// Runs once per batch of streamed data and once more when streaming finishes. A null
            /// response means the request ended without any response, so it is reported as an error
            /// at once.
            /// </summary>
            void FileResponse( HTTPRequest originalRequest, HTTPResponse response )
            {
                if ( response == null )
                {
                    SetError( originalRequest, null );

                    Complete = true;
                    return;
                }

                var streamedFragments = response.GetStreamedFragments();
                if ( streamedFragments != null )
                {
                    // Append mode plus a fresh using per call writes each batch after the previous
                    // one without holding the file open between callbacks.
                    using ( FileStream fs = new FileStream( TempFilePath, FileMode.Append ) )
                    {
                        try
                        {
                            foreach ( var fragment in streamedFragments )
                            {
                                fs.Write( fragment, 0, fragment.Length );
                            }
                        }
                        catch ( Exception ex )
                        {
                            Error = String.Format( "Error during streaming-write {0}: {1}", TempFilePath, ex.Message );
                            Complete = true;
                            return;
                        }
                    }
                }

                // Status is checked only at the end, after all fragments, including those of an
                // error body, were written. The leftover temp file is removed on the next attempt
                // by FileDownload.
                if ( response.IsStreamingFinished )
                {
                    if ( originalRequest.State != HTTPRequestStates.Finished || !response.IsSuccess )
                    {
                        SetError( originalRequest, response );
                        Complete = true;
                        return;
                    }

                    // we've got everything, so copy to the real location and notify the delegate.
                    var stagingPath = AssetBundleUtilities.GetStagingPathForBundle( DownloadInfo.Name, DownloadInfo.Version );
                    try
                    {
                        // File.Move throws if stagingPath already exists, so an already staged
                        // file for this name and version is reported as a move error.
                        File.Move( TempFilePath, stagingPath );
                    }
                    catch ( Exception ex )
                    {
                        Error = String.Format( "File move failed, bundle:{0} v{1}, from {2} to {3}, error: {4}", DownloadInfo.Name, DownloadInfo.Version, TempFilePath, stagingPath,
                                               ex.Message );
                        Complete = true;
                        return;
                    }

                    // Complete is set before the callback. A bundle passes null as the text
                    // because its data lives in the staged file.
                    Complete = true;
                    DownloadInfo.OnItemDownloaded( DownloadInfo, null );
                }
            }

            HTTPRequest TextDownload( string uri )
            {
                return new HTTPRequest( new Uri( uri ), TextResponse );
            }

            void TextResponse( HTTPRequest originalRequest, HTTPResponse response )
            {
                // Success needs a response, a Finished request state and a successful response.
                // Any other outcome becomes an error.
                if ( response == null || originalRequest.State != HTTPRequestStates.Finished || !response.IsSuccess )
                {
                    SetError( originalRequest, response );

                    Complete = true;
                    return;
                }

                Complete = true;
                DownloadInfo.OnItemDownloaded( DownloadInfo, response.DataAsText );
            }

            void SetError( HTTPRequest request, HTTPResponse response )
            {
                // Builds one message from the uri, name, version, the request's exception
                // (formatted as empty when null) and the response message, or "<no response>".
                var errorMessage = response == null ? "<no response>" : response.Message;
                var exception = request == null ? null : request.Exception;
                Error = string.Format( "Download error for uri:'{0}' name:'{1}' version:'{2}' exception:'{3}' message:'{4}'", DownloadInfo.Uri, DownloadInfo.Name,
                                       DownloadInfo.Version, exception, errorMessage );
            }
        }

        /// <summary>
        /// Items are downloaded strictly in sequence, and the next one is requested only after the
        /// previous wait completes. On error, OnWorkerError is called and then OnWorkerFinished, so
        /// both run.
        /// </summary>
        public IEnumerator Start( AssetBundleDownloader downloader )
        {
            WorkerDownloadInfo info;
            while ( ( info = downloader.GetBundleToDownload() ) != null )
            {
                var waitForFileState = new WaitForBestHttpRequest( info );
                yield return waitForFileState;
                if ( !string.IsNullOrEmpty( waitForFileState.Error ) )
                {
                    downloader.OnWorkerError( info.Uri, waitForFileState.Error );
                    break;
                }
            }

            downloader.OnWorkerFinished();
        }
    }
}
