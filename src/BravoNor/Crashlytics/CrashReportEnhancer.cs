/*
 * Adds context to crash reports through string key-value pairs, a user identifier and formatted
 * log lines. CrashReportEnhancerKeys holds distinct key strings that can be passed as the
 * SetKeyValue key.
 */
using System;

namespace BravoNor.Crashlytics
{
	public interface CrashReportEnhancer
	{
		void SetKeyValue(string key, string value);
		void SetUserIdentifier(string identifier);
		/// <summary>
		/// Log takes a composite format string followed by params arguments.
		/// </summary>
		void Log(String format, params object[] args);
	}

	static public class CrashReportEnhancerKeys
	{
		public const string LAST_PLAYED_VERSION = "LastPlayedAppVersion";
		public const string SCREEN_HISTORY = "ScreenHistory";
		public const string SCREEN_STACK = "ScreenStack";
		public const string SERVER_CONTENT_HASH = "ServerContentHash";
		public const string CURRENT_ASSET_VERSION = "CurrentAssetVersion";
		public const string SHUTTING_DOWN = "ShuttingDown";
		public const string NETWORK_STATUS = "NetworkStatus";
		public const string PLAYER_DATA_LEVEL = "PlayerDataLevel";
	}
}
