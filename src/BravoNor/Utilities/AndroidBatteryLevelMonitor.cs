/*
 * Reports battery level and charging state on Android by calling a Java helper class through
 * Unity's Java bridge, passing the current activity. Every property read creates the Java objects
 * anew, makes one call, logs the result to the METRICS channel and disposes the objects. Nothing
 * is cached, so each read pays the full bridge round trip.
 */
using UnityEngine;
using BravoNor.Engine;

namespace BravoNor.Utilities
{
	public class AndroidBatteryLevelMonitor : IBatteryLevelMonitor
	{
		private readonly ChannelLogger ChannelLogger;

		public AndroidBatteryLevelMonitor(ChannelLogger channelLogger)
		{
			ChannelLogger = channelLogger;
		}

		public float CurrentBatteryLevel
		{
			get 
			{
				return GetCurrentBatteryLevel();
			}
		}

		public bool IsCharging
		{
			get 
			{
				return IsBatteryCharging();
			}
		}

		private float GetCurrentBatteryLevel()
		{
			// The nested using blocks release the Java references in reverse order once the value
			// has been returned.
			using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					using (AndroidJavaObject batteryMonitor = new AndroidJavaObject("com.ea.pvzheroes.AndroidBatteryMonitor"))
					{
						float batteryLevel = batteryMonitor.Call<float>("GetBatteryLevel", currentActivity);
						ChannelLogger.LogDebug("METRICS", "Current Android battery level is: " + batteryLevel);
						return batteryLevel;
					}
				}
			}
		}

		private bool IsBatteryCharging()
		{
			using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					using (AndroidJavaObject batteryMonitor = new AndroidJavaObject("com.ea.pvzheroes.AndroidBatteryMonitor"))
					{
						bool isCharging = batteryMonitor.Call<bool>("IsBatteryCharging", currentActivity);
						// The format inserts either a single space or " NOT ", so the message
						// reads "is charging" or "is NOT charging".
						ChannelLogger.LogDebug("METRICS", string.Format("Android battery is{0}charging.", isCharging == true ? " " : " NOT "));

						return isCharging;
					}
				}
			}
		}
	}
}
