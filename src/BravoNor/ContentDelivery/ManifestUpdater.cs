/*
 * Fetches the manifest version file over HTTP and, when needed, the asset paths manifest, and
 * reports the outcome through CompleteSignal. UpdateManifest makes sure the version directory
 * exists and requests the version file. Its callback compares the received version with the one
 * stored locally, then either reports the local version at once or requests the paths manifest.
 * The paths-manifest callback writes the file to the local cache path for that version. Success is
 * reported as (version, null) and failure as (null, error details).
 */
using System;
using BravoNor.Engine;
using BravoNor.Game;
using BravoNor.Multiplayer.Networking;
using BravoNor.Utilities;
using strange.extensions.signal.impl;
using BravoNor.Common;
using BravoNor.Application;

namespace BravoNor.ContentDelivery
{
    public class ManifestUpdater
    {
        [Inject] public ChannelLogger Logger { private get; set; }
        [Inject] public FileSystem FileSystem { private get; set; }
        [Inject] public HttpFactory HttpFactory { private get; set; }
        [Inject] public ManifestVersion ManifestVersion { private get; set; }
        [Inject] public FilePaths FilePaths { private get; set; }

        /// <summary>
        /// This signal belongs to this instance and keeps its listeners until they are removed, so
        /// a caller that adds one per request has to remove it in its handler.
        /// </summary>
        public Signal<int?, AssetBundleDownloadErrorEventArgs> CompleteSignal = new Signal<int?, AssetBundleDownloadErrorEventArgs>();

        /// <summary>
        /// Holds the raw version text between the version request and the paths-manifest callback,
        /// which parses it again to get the version it reports.
        /// </summary>
        private string ReceivedVersionText;

        /// <summary>
        /// Any exception thrown while reading the stored version becomes null, which callers treat
        /// as having no local version.
        /// </summary>
        public int? GetCurrentManifestVersion()
        {
            try
            {
                return ManifestVersion.Read();
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// True only when a local version exists and the paths manifest file for that version is on
        /// disk; a version without its file counts as absent.
        /// </summary>
        public bool SomeManifestExistsLocally()
        {
            int? currentVersion = GetCurrentManifestVersion();
            if (currentVersion == null)
            {
                return false;
            }
            int version = currentVersion.Value;
            string localPath = FilePaths.GetAssetBundlePathsManifestLocalCachePath(version);
            bool exists = FileSystem.FileExists(localPath);
            Logger.LogVerbose("DOWNLOADS", $"AssetPathsManifest present at {localPath}? {exists}");
            return exists;
        }

        public void UpdateManifest(AssetBundleUriCreatorInterface uriCreator)
        {
            string versionDir = AssetBundleManifestVersionPathsProvider.ManifestVersionDir;
            if (!FileSystem.DirectoryExists(versionDir))
            {
                FileSystem.CreateDirectory(versionDir);
            }

            // The version file is fetched first, and only its callback decides whether the larger
            // paths manifest is requested.
            string versionFileUri = uriCreator.CreateUriForFile("manifest_version");

            IHttp http = HttpFactory.CreateUsingOnlyUnity();
            http.Get(versionFileUri, delegate(int responseCode, System.Collections.Generic.IDictionary<string, System.Collections.Generic.List<string>> responseHeaders, string text)
            {
                OnVersionReceived(versionFileUri, responseCode, text, uriCreator);
            });
        }

        private void OnVersionReceived(string versionUri, int versionResponseCode, string versionText, AssetBundleUriCreatorInterface uriCreator)
        {
            // Any status outside 200 to 299 is a failure; for example, a 404 is reported with
            // error code 404 and the response text as the message.
            if (!RequestSucceeded(versionResponseCode))
            {
                string message = $"Manifest version file failed to download from {versionUri} with error: {versionResponseCode} - {versionText}";
                Logger.LogWarning("DOWNLOADS", message);
                Fail(versionUri, versionText, versionResponseCode);
                return;
            }

            // The local version is read before the new one is parsed. A text that cannot be parsed
            // is reported through Fail.
            int? currentVersion = GetCurrentManifestVersion();
            int receivedVersion;
            try
            {
                receivedVersion = ManifestVersion.Parse(versionText);
            }
            catch (Exception e)
            {
                Logger.LogWarning("DOWNLOADS", $"Manifest version file from {versionUri} could not be parsed: {e.Message}");
                Fail(versionUri, e.Message);
                return;
            }

            // A local version of 7 with a received 7 or 6 reports 7 without downloading, while a
            // received 8 downloads version 8. When the local file is missing, the download always
            // runs.
            if (SomeManifestExistsLocally() && currentVersion.Value >= receivedVersion)
            {
                Logger.LogVerbose("DOWNLOADS", $"Skipping download because verison {currentVersion.Value} already present");
                CompleteSignal.Dispatch(currentVersion, null);
                return;
            }

            ReceivedVersionText = versionText;
            string assetPathsManifestUri = uriCreator.CreateUriForFile("AssetPathsManifest");
            Logger.LogVerbose("DOWNLOADS", $"Downloading asset paths manifest from {assetPathsManifestUri}");

            IHttp http = HttpFactory.CreateUsingOnlyUnity();
            http.Get(assetPathsManifestUri, delegate(int responseCode, System.Collections.Generic.IDictionary<string, System.Collections.Generic.List<string>> responseHeaders, string text)
            {
                OnAssetPathsManifestReceived(receivedVersion, assetPathsManifestUri, responseCode, text);
            });
        }

        private void OnAssetPathsManifestReceived(int version, string uri, int responseCode, string text)
        {
            if (!RequestSucceeded(responseCode))
            {
                string message = $"AssetPathsManifest failed to download from {uri} with error: {responseCode} - {text}"; 
                Logger.LogWarning("NET", message);
                Fail(uri, text, responseCode);
                return;
            }

            // The file is cached at a path keyed by the received version, the same path
            // SomeManifestExistsLocally checks once that version is the stored current one.
            string manifestPath = FilePaths.GetAssetBundlePathsManifestLocalCachePath(version);

            try
            {
                // A write failure is turned into a Fail dispatch, so the exception does not escape
                // the HTTP callback.
                AssetBundleUtilities.Write(manifestPath, text);
            }
            catch (Exception e)
            {
                Logger.LogError("DOWNLOADS", $"Couldn't cache asset paths manifest version {version} to disk at path {manifestPath}, exception: {e.Message}");
                Fail(uri, e.Message);
                return;
            }

            CompleteSignal.Dispatch(int.Parse(ReceivedVersionText), null);
        }

        /// <summary>
        /// errorCode defaults to 0 for failures that are not HTTP responses, such as parse errors
        /// or disk-write errors.
        /// </summary>
        private void Fail(string uri, string errorMessage, int errorCode = 0)
        {
            CompleteSignal.Dispatch(null, new AssetBundleDownloadErrorEventArgs(uri, errorMessage, errorCode));
        }

        private static bool RequestSucceeded(int responseCode)
        {
            return 200 <= responseCode && responseCode < 300;
        }
    }
}
