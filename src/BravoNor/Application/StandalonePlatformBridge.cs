/*
 * Supplies locale and touch keyboard behaviour for standalone builds. Country and language codes
 * come from OriginLocale when it is set, and otherwise from the OS region and Unity's system
 * language. The script code, the OS language and the locale identifier are always empty strings.
 * Keyboard calls go to one VirtualKeyboard instance held for the bridge's lifetime.
 */
using System.Globalization;
using UnityEngine;
using VirtualKeyboardWindows;

namespace BravoNor.Application
{
    public class StandalonePlatformBridge : NativePlatformBridge
    {
        public string OriginLocale;

        private readonly VirtualKeyboard VirtualKeyboard = new VirtualKeyboard();

        public string GetRawCountryCode()
        {
            if (!string.IsNullOrEmpty(OriginLocale))
            {
                // Takes everything from the fourth character on, so "en-US" gives "US".
                return OriginLocale.Substring(3);
            }

            return RegionInfo.CurrentRegion.TwoLetterISORegionName;
        }

        public string GetOSLanguage()
        {
            return string.Empty;
        }

        public string GetRawLanguageCode()
        {
            if (!string.IsNullOrEmpty(OriginLocale))
            {
                // Takes the first two characters, so "en-US" gives "en".
                return OriginLocale.Substring(0, 2);
            }

            return LanguageHelper.Get2LetterISOCode(UnityEngine.Application.systemLanguage);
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
            Debug.Log("ShowTouchKeyboard - StandalonePlatformBridge - SystemInfo.deviceType: " +
                      SystemInfo.deviceType);
            // The touch keyboard is not shown when the OS string starts with "Windows 7". The log
            // line above is written either way.
            if (SystemInfo.operatingSystem.Substring(0, 9) != "Windows 7")
            {
                VirtualKeyboard.ShowTouchKeyboard();
            }
        }

        public void HideVirtualKeyboard()
        {
            VirtualKeyboard.HideTouchKeyboard();
        }
    }
}
