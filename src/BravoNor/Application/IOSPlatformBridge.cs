/*
 * iOS implementation of the native platform bridge. Every locale getter returns an empty string,
 * and the virtual keyboard calls only log or do nothing.
 */
using UnityEngine;
using strange.extensions.signal.impl;
using BravoNor.Common;
using BravoNor.Utilities;

namespace BravoNor.Application
{
    public class IOSPlatformBridge : NativePlatformBridge
    {
        public IOSPlatformBridge()
        {
        }

        #region NativePlatformBridge
		public string GetRawCountryCode()
		{
			return string.Empty;			
		}

		public string GetOSLanguage()
		{
			return string.Empty;
		}

		public string GetRawLanguageCode()
		{
			return string.Empty;
		}

		public string GetRawLanguageScriptCode()
		{
			return string.Empty;
		}

		/// <summary>
		/// Only writes a debug log line; no keyboard is shown.
		/// </summary>
		public void LaunchVirtualKeyboard()
		{
			Debug.Log("ShowTouchKeyboard - iOSPlatformBridge");
		}

		public void HideVirtualKeyboard()
		{
		}
		#endregion  // NativePlatformBridge
    }
}
