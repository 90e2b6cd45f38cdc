/*
 * Adds three version headers to an outgoing request: platform name, server content version, and
 * client build version. Each value is read from an injected provider when AddHeaders runs. A null
 * or empty value is sent as "unknown", so all three headers are present after every call.
 */
using System.Collections.Generic;
using BravoNor.Multiplayer.Config;

namespace BravoNor.Multiplayer.Networking
{
	public class VersionsRequestHeaderProvider : WebRequestHeaderProvider
	{
		private const string CLIENT_VERSION_HEADER_NAME = "X-Pvzh-Client-Version";
		private const string CONTENT_VERSION_HEADER_NAME = "X-Pvzh-Content-Version";
		private const string PLATFORM_HEADER_NAME = "X-Pvzh-Platform";

		private const string UNKNOWN = "unknown";

		private readonly BuildInfoProvider BuildInfoProvider;
		private readonly AssetBundleInfoProvider AssetBundleInfoProvider;
		private readonly PlatformProvider PlatformProvider;

		public VersionsRequestHeaderProvider(AssetBundleInfoProvider assetBundleInfoProvider,
			PlatformProvider platformProvider, BuildInfoProvider buildInfoProvider)
		{
			PlatformProvider = platformProvider;
			BuildInfoProvider = buildInfoProvider;
			AssetBundleInfoProvider = assetBundleInfoProvider;
		}

		/// <summary>
		/// The three headers have distinct names, so call order does not change the result.
		/// Existing entries with these names are overwritten.
		/// </summary>
		public void AddHeaders(Dictionary<string, string> headerDictionary)
		{
			AddPlatformHeader(headerDictionary);
			AddContentVersionHeader(headerDictionary);
			AddBuildVersionHeader(headerDictionary);
		}

		private void AddPlatformHeader(Dictionary<string, string> headerDictionary)
		{
			var platform = PlatformProvider.GetCurrentPlatformString();
			if (string.IsNullOrEmpty(platform))
			{
				platform = UNKNOWN;
			}
			headerDictionary[PLATFORM_HEADER_NAME] = platform;
		}

		/// <summary>
		/// Uses the server content version, not the loaded bundle version. For example, if the
		/// server content version is "", the content-version header gets "unknown".
		/// </summary>
		private void AddContentVersionHeader(Dictionary<string, string> headerDictionary)
		{
			var contentVersion = AssetBundleInfoProvider.GetServerContentVersion();
			if (string.IsNullOrEmpty(contentVersion))
			{
				contentVersion = UNKNOWN;
			}
			headerDictionary[CONTENT_VERSION_HEADER_NAME] = contentVersion;
		}

		/// <summary>
		/// A null build version behaves the same way and is sent as "unknown".
		/// </summary>
		private void AddBuildVersionHeader(Dictionary<string, string> headerDictionary)
		{
			var buildVersion = BuildInfoProvider.GetBuildVersion();
			if (string.IsNullOrEmpty(buildVersion))
			{
				buildVersion = UNKNOWN;
			}
			headerDictionary[CLIENT_VERSION_HEADER_NAME] = buildVersion;
		}
	}
}
