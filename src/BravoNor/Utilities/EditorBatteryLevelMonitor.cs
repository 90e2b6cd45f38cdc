/*
 * Fixed battery values for the editor: zero level, always charging.
 */
namespace BravoNor.Utilities
{
    public class EditorBatteryLevelMonitor : IBatteryLevelMonitor
    {
        public float CurrentBatteryLevel => 0f;
        public bool IsCharging => true;
    }
}
