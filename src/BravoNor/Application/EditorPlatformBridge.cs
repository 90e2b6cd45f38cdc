/*
 * Editor implementation of the native platform bridge. The country code comes from the injected
 * LocaleProvider, and the language, script and locale getters return empty strings.
 * GetRawLanguageCode throws NotSupportedException, and the virtual keyboard calls only log or do
 * nothing.
 */
using System;
using UnityEngine;
using strange.extensions.signal.impl;
using BravoNor.Common;
using BravoNor.Utilities;

namespace BravoNor.Application
{
	public class EditorPlatformBridge : NativePlatformBridge
	{
		public EditorPlatformBridge()
		{
		}

		#region Injected Properties
		[Inject]
		public LocaleProvider LocaleProvider { private get; set; }		
		#endregion  // Injected Properties

		#region NativePlatformBridge
		public string GetRawCountryCode()
		{
			return LocaleProvider.GetCountryCode();
		}

		public string GetOSLanguage()
		{
			return string.Empty;
		}

		public string GetRawLanguageCode()
		{
			// Any call fails at run time, so callers have to read the country code from
			// LocaleProvider directly.
			throw new NotSupportedException("Nothing should use this. Use LocaleProvider.GetCountryCode instead.");
		}

		public string GetRawLanguageScriptCode()
		{
			return string.Empty;
		}

		public string GetLocaleIdentifier()
		{
			return string.Empty;
		}

		public void LaunchVirtualKeyboard()
		{
			Debug.Log("ShowTouchKeyboard - EditorPlatformBridge");
		}

		public void HideVirtualKeyboard()
		{
		}
		#endregion  // NativePlatformBridge
	}
}
