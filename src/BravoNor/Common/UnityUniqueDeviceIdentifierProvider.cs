/*
 * Supplies a device identifier through the Unity Android Java bridge. It gets the current
 * UnityPlayer activity and its content resolver, then reads the Settings.Secure "android_id"
 * value.
 */
using UnityEngine;

namespace BravoNor.Common
{
	public class UnityUniqueDeviceIdentifierProvider : UniqueDeviceIdentifierProvider
	{
		public string GetUniqueDeviceId()
		{
			// The Android ID path is used on every call, with no check for the platform.
			return GetAndroidDeviceId();
		}

		private static string GetAndroidDeviceId()
		{
			AndroidJavaObject currentActivity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
			AndroidJavaObject androidJavaObject = currentActivity.Call<AndroidJavaObject>("getContentResolver");
			AndroidJavaClass androidJavaClass = new AndroidJavaClass("android.provider.Settings$Secure");
			return androidJavaClass.CallStatic<string>("getString", new object[2] { androidJavaObject, "android_id" });
		}

		/// <summary>
		/// Reads the advertising ID from Google Play services' AdvertisingIdClient, using the
		/// current activity as the context.
		/// </summary>
		private static string GetAndroidAdvertiserId()
		{
			AndroidJavaObject currentActivity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
			AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.google.android.gms.ads.identifier.AdvertisingIdClient");
			AndroidJavaObject androidJavaObject = androidJavaClass.CallStatic<AndroidJavaObject>("getAdvertisingIdInfo", new object[1] { currentActivity });
			return androidJavaObject.Call<string>("getId");
		}
	}
}
