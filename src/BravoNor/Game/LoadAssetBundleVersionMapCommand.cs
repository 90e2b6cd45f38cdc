/*
 * A command that settles which asset version this client uses. When the network is OK, it
 * downloads the client-server content association file from the configured endpoint, parses it,
 * and lets the environment-chosen handler apply it. When offline, or when the request fails, it
 * falls back to versions saved in player prefs. It ends with Release when a version is set and
 * Fail when none is usable.
 */
using CsvHelper;
using CsvHelper.Configuration;

using BravoNor.Application;
using BravoNor.Common;
using BravoNor.ContentDelivery;
using BravoNor.Engine;
using BravoNor.Engine.Dtos;
using BravoNor.Multiplayer.Networking;
using BravoNor.NetworkRequest;

using System.Text;

namespace BravoNor.Game
{
    public class LoadAssetBundleVersionMapCommand : TimedCommand
    {
        private const string ASSET_VERSION_MAPPING_FILE = "ClientServerContentAssociations.txt";

        [Inject]
        public AssetBundleDownloadManagerConfigurationProviderInterface DownloadConfiguration { private get; set; }

        [Inject]
        public WebRequestProcessor WebRequestProcessor { private get; set; }

        [Inject]
        public WebRequestFactory WebRequestFactory { private get; set; }

        [Inject]
        public ChannelLogger Logger { private get; set; }

        [Inject]
        public ManifestDownloadStartSignal ManifestDownloadStartSignal { private get; set; }

        [Inject]
        public ManifestDownloadErrorSignal ManifestDownloadErrorSignal { private get; set; }

        [Inject]
        public NimbleNetwork NimbleNetwork { private get; set; }

        [Inject]
        public PlayerPrefsInterface PlayerPrefsInterface { private get; set; }

        [Inject]
        public AssetBundleEnvironmentHandlerDecider SuccessHandlerDecider { private get; set; }

        /// <summary>
        /// This is the client bundle version compared with the saved prefs. It is virtual so a
        /// subclass can supply another value.
        /// </summary>
        public virtual string GetBundleVersion()
        {
            return CurrentBundleVersion.Version;
        }

        protected override void OnExecute()
        {
            // For example, endpoint "E" gives "E/ClientServerContentAssociations.txt".
            string uri = DownloadConfiguration.GetServerEndpointUri() + "/" + ASSET_VERSION_MAPPING_FILE;
            // When offline, no request is made and the fallback decision is taken immediately,
            // before any Retain.
            if (NimbleNetwork.IsNetworkStatusOk() == false)
            {
                AssetBundleDownloadErrorEventArgs proposedFailureArgs =
                    new AssetBundleDownloadErrorEventArgs(uri, "Offline and no previously known version.", 0);
                HandleOffline(proposedFailureArgs);
                return;
            }

            // Retain keeps the command alive until one of the web request callbacks ends it.
            Retain();

            ManifestDownloadStartSignal.Dispatch();
            DownloadFile(uri);
        }

        public void DownloadFile(string path)
        {
            WebRequest webRequest = WebRequestFactory.CreateStringGetRequest(path,
                new System.Action<string>(HandleDownloadRequestSuccess), new System.Action<ServerErrorResponseDto>(HandleDownloadRequestFailure));
            WebRequestProcessor.Process(webRequest);
        }

        private void HandleDownloadRequestSuccess(string response)
        {
            AssetVersionMap map = AssetVersionMapReader.Read(response, Logger);
            // The decider picks the MapHandler. A false result from it fails the command, and the
            // handler does its own error reporting.
            MapHandler handler = SuccessHandlerDecider.Decide();
            bool success = handler.Handle(map);
            if (success)
            {
                Release();
                return;
            }
            Fail();
        }

        private void HandleDownloadRequestFailure(ServerErrorResponseDto errorDto)
        {
            // A request failure takes the offline fallback. The error args are built from the
            // server's response so they can be dispatched if the fallback also fails.
            HandleOffline(new AssetBundleDownloadErrorEventArgs(errorDto.RequestedUrl, errorDto.ErrorDetail, (int)errorDto.ErrorCode));
        }

        private void HandleOffline(AssetBundleDownloadErrorEventArgs proposedFailureArgs)
        {
            string lastKnownAssetVersion = PlayerPrefsInterface.GetString("LastKnownAssetVersion");
            string lastKnownBundleVersion = PlayerPrefsInterface.GetString("LastKnownBundleVersion");
            string lastKnownServerVersion = PlayerPrefsInterface.GetString("LastKnownServerVersion");
            string currentBundleVersion = GetBundleVersion();
            // The fallback needs all three saved values to be non-empty, and the saved bundle
            // version must equal the current one. For example, saved "1.4" against current "1.5"
            // fails, so versions saved by another client build are not reused.
            if (string.IsNullOrEmpty(lastKnownAssetVersion) == true || string.IsNullOrEmpty(lastKnownBundleVersion) == true
                || string.IsNullOrEmpty(lastKnownServerVersion) == true || lastKnownBundleVersion != currentBundleVersion)
            {
                Logger.LogError("RESOURCE_LOADING", string.Format("Offline and no last good assets for client version: {0}.", currentBundleVersion));
                // The args passed in by the caller are dispatched: the offline message or the
                // server error.
                ManifestDownloadErrorSignal.Dispatch(proposedFailureArgs);
                Fail();
                return;
            }
            string message = string.Format("Falling back to saved asset version: {0} while offline with client version: {1}",
                lastKnownAssetVersion, currentBundleVersion);
            Logger.LogVerbose("RESOURCE_LOADING", message);
            // This writes the shared CurrentAssetVersion state that UnityAssetBundleInfoProvider
            // later reads.
            CurrentAssetVersion.Version = lastKnownAssetVersion;
            CurrentAssetVersion.ServerVersion = lastKnownServerVersion;
            Release();
        }
    }
}
