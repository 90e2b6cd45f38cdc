/*
 * Reads the battery level and charging state from native functions linked into the iOS player, and
 * logs each reading at debug level on the METRICS channel before returning it.
 */
using System.Runtime.InteropServices;

using BravoNor.Engine;

namespace BravoNor.Utilities
{
    public class IosBatteryLevelMonitor : IBatteryLevelMonitor
    {
        private readonly ChannelLogger ChannelLogger;

        public IosBatteryLevelMonitor(ChannelLogger channelLogger)
        {
            ChannelLogger = channelLogger;
        }

        public float CurrentBatteryLevel
        {
            get
            {
                float batteryLevel = GetBatteryLevel();
                ChannelLogger.LogDebug("METRICS", "Current iOS battery level is " + batteryLevel);
                return batteryLevel;
            }
        }

        public bool IsCharging
        {
            get
            {
                bool isCharging = IsBatteryCharging();
                // The format puts either a space or " NOT " between "is" and "charging", giving
                // "iOS Battery is charging." or "iOS Battery is NOT charging."
                ChannelLogger.LogDebug("METRICS", string.Format("iOS Battery is{0}charging.", isCharging ? " " : " NOT "));
                return isCharging;
            }
        }

        [DllImport("__Internal")]
        static extern float GetBatteryLevel();

        [DllImport("__Internal")]
        static extern bool IsBatteryCharging();
    }
}
