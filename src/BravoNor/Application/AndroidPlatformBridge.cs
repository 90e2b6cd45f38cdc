/*
 * Reads the device's default Java locale through Unity's JNI wrappers. Each lookup gets a handle
 * on java.util.Locale, calls its static getDefault, and then asks the returned object for its
 * country or its language code. GetOSLanguage and GetRawLanguageScriptCode return empty strings,
 * and the keyboard methods only log or do nothing.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

namespace BravoNor.Application
{
    public class AndroidPlatformBridge : NativePlatformBridge
    {
        public string GetRawCountryCode()
        {
            string result = string.Empty;
            using (AndroidJavaClass androidJavaClass = new AndroidJavaClass("java.util.Locale"))
            {
                // Both the Locale class handle and the object returned by getDefault sit in using
                // blocks, so their Java references are released right after the single getter
                // call.
                using (AndroidJavaObject androidJavaObject = androidJavaClass.CallStatic<AndroidJavaObject>("getDefault", new object[0]))
                {
                    result = androidJavaObject.Call<string>("getCountry", new object[0]);
                }
            }
            return result;
        }

        public string GetOSLanguage()
        {
            return string.Empty;
        }

        public string GetRawLanguageCode()
        {
            // This is the same lookup as GetRawCountryCode, but it reads getLanguage instead of
            // getCountry.
            string result = string.Empty;
            using (AndroidJavaClass androidJavaClass = new AndroidJavaClass("java.util.Locale"))
            {
                using (AndroidJavaObject androidJavaObject = androidJavaClass.CallStatic<AndroidJavaObject>("getDefault", new object[0]))
                {
                    result = androidJavaObject.Call<string>("getLanguage", new object[0]);
                }
            }
            return result;
        }

        public string GetRawLanguageScriptCode()
        {
            return string.Empty;
        }

        public void LaunchVirtualKeyboard()
        {
            Debug.Log("ShowTouchKeyboard - AndroidPlatformBridge");
        }

        public void HideVirtualKeyboard()
        {
        }

    }
}
