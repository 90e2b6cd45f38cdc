/*
 * Begins a telemetry session at app launch: the session id is regenerated first, then a Standard
 * session-start event carrying the load time is dispatched.
 */
using BravoNor.Application;
using BravoNor.Common;
using strange.extensions.command.impl;

namespace BravoNor.CopernicusEvents
{
    public class SendCopernicusSessionStartFromAppLaunchCommand : TimedCommand
    {
        [Inject] public SendCopernicusSessionStartEventSignal SendCopernicusSessionStartEventSignal { private get; set; }
        [Inject] public SessionInfoProvider SessionInfoProvider { private get; set; }
        [Inject] public TimeProvider TimeProvider { private get; set; }

        protected override void OnExecute()
        {
            SessionInfoProvider.GenerateNewSessionID();

            // LoadTime is real time since startup scaled by 1000 and truncated to int, so 2.3456
            // gives 2345.
            var sessionStartEvent = new CopernicusSessionStartEvent()
            {
                LaunchType = CopernicusSessionStartLaunchType.Standard,
                LoadTime = (int)(TimeProvider.GetRealTimeSinceStartup()*1000.0f),
            };

            SendCopernicusSessionStartEventSignal.Dispatch(sessionStartEvent);
        }
    }
}
