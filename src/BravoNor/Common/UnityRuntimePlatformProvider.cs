/*
 * Maps Unity runtime platforms to the platform names used for asset bundle folders. The current
 * platform comes from Application.platform, and GetPlatformAssetBundleFolder lowercases the
 * result.
 */
using System;
using BravoNor.Multiplayer.Config;
using UnityEngine;

namespace BravoNor.Common
{
	public class UnityRuntimePlatformProvider : PlatformProvider, IPlatformProvider
	{
		public const string PLATFORM_STRING_ANDROID = "Android";

		public const string PLATFORM_STRING_IOS = "iOS";

		public const string PLATFORM_STRING_WEBPLAYER = "WebPlayer";

		public const string PLATFORM_STRING_WINDOWS = "Windows";

		public const string PLATFORM_STRING_OSX = "OSX";

		public string GetPlatformAssetBundleFolder()
		{
			// For example, an Android player gives "Android", which becomes "android".
			return GetPlatformFolderForAssetBundles(UnityEngine.Application.platform).ToLowerInvariant();
		}

		public string GetPlatformString<T>(T platform) where T : struct
		{
			if (typeof(T) == typeof(RuntimePlatform))
			{
				// A generic T can't be cast straight to RuntimePlatform, so the value goes through
				// its name and is parsed back into the enum.
				RuntimePlatform runtimePlatform = (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), platform.ToString());
				return GetPlatformFolderForAssetBundles(runtimePlatform);
			}
			// Any other struct type is rejected, even an enum whose member names match.
			throw new ArgumentException("Platform specified must be of type RuntimePlatform.");
		}

		public string GetCurrentPlatformString()
		{
			return GetPlatformString(UnityEngine.Application.platform);
		}

		private string GetPlatformFolderForAssetBundles(RuntimePlatform platform)
		{
			switch (platform)
			{
			case RuntimePlatform.Android:
				return "Android";
			case RuntimePlatform.IPhonePlayer:
				return "iOS";
			case RuntimePlatform.OSXWebPlayer:
			case RuntimePlatform.WindowsWebPlayer:
				return "WebPlayer";
			case RuntimePlatform.WindowsPlayer:
			case RuntimePlatform.WindowsEditor:
				return "Windows";
			case RuntimePlatform.OSXEditor:
			case RuntimePlatform.OSXPlayer:
				return "OSX";
			// Every platform not listed here throws, for example a Linux player, so a new target
			// needs a case added before use.
			default:
				throw new ArgumentException("Unhandled platform: " + platform);
			}
		}
	}
}
