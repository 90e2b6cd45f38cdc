/*
 * At game start, sets the battery report flag to whether the device is not charging, and stores
 * the start level only when it is not charging. The end command reads this flag, so if this
 * command does not run first the flag keeps whatever value it last had.
 */
namespace BravoNor.CopernicusEvents
{
    using Application;
    using Utilities;
    public class RecordBatteryLevelAtStartForMetricsCommand : HeroesCommand
    {
        [Inject]
        public IBatteryLevelMonitor BatteryLevelMonitor { private get; set; }
        [Inject]
        public CopernicusGameplayEventDataHolder CopernicusGameplayEventDataHolder { private get; set; }

        public override void Execute()
        {
            if (BatteryLevelMonitor.IsCharging)
            {
                CopernicusGameplayEventDataHolder.CommonGameplayEventData.ReportBatteryLevelChange = false;
            }
            else
            {
                CopernicusGameplayEventDataHolder.CommonGameplayEventData.ReportBatteryLevelChange = true;
                CopernicusGameplayEventDataHolder.CommonGameplayEventData.BatteryLevelAtStart =
                    BatteryLevelMonitor.CurrentBatteryLevel;
            }

        }
    }
}
