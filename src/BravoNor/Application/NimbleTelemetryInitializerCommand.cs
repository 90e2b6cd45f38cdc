/*
 * Startup command that turns telemetry tracking on or off to match the EnableUsageSharing flag in
 * locally stored data, read each time the command executes.
 */
using BravoNor.LocalDataStore;

namespace BravoNor.Application
{
    public class NimbleTelemetryInitializerCommand : TimedCommand
    {
        [Inject]
        public NimbleTelemetry NimbleTelemetry { private get; set; }
        
        [Inject]
        public LocalDataProvider LocalDataProvider { private get; set; }
        
        protected override void OnExecute()
        {
            NimbleTelemetry.SetEnabled(LocalDataProvider.GetLocalData().EnableUsageSharing);
        }
    }
}
