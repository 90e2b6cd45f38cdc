/*
 * At game end, clears the report flag if the device is charging, and records the end battery level
 * only when the flag is still set. Together with the start command, a level change is kept only if
 * the device was not charging at either the start or the end.
 */
namespace BravoNor.CopernicusEvents
{
    using Application;
    using Utilities;
    public class RecordBatteryLevelAtEndForMetricsCommand : HeroesCommand
    {
        [Inject]
        public CopernicusGameplayEventDataHolder CopernicusGameplayEventDataHolder { private get; set; }
        
        [Inject]
        public IBatteryLevelMonitor BatteryLevelMonitor { private get; set; }

        public override void Execute()
        {
            if (BatteryLevelMonitor.IsCharging)
            {
                CopernicusGameplayEventDataHolder.CommonGameplayEventData.ReportBatteryLevelChange = false;
            }

            if (CopernicusGameplayEventDataHolder.CommonGameplayEventData.ReportBatteryLevelChange)
            {
                CopernicusGameplayEventDataHolder.CommonGameplayEventData.BatteryLevelAtEnd =
                    BatteryLevelMonitor.CurrentBatteryLevel;
            }
        }
    }
}
