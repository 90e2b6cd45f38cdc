/*
 * Starts a new telemetry session when the app regains focus after a long enough absence: it makes
 * a fresh session id, then dispatches a Foreground session-start event with zero load time.
 */
using BravoNor.Application;
using BravoNor.Common;
using strange.extensions.command.impl;

namespace BravoNor.CopernicusEvents
{
    public class SendCopernicusSessionStartFromAppFocusCommand : HeroesCommand
    {
        [Inject] public SendCopernicusSessionStartEventSignal SendCopernicusSessionStartEventSignal { private get; set; }
        [Inject] public SessionInfoProvider SessionInfoProvider { private get; set; }
        [Inject] public float TimeSinceLostFocus { private get; set; }

        public static float MinElapsedTimeForNewSession = 300.0f; //300 seconds, aka 5 min

        public override void Execute()
        {
            // Absences shorter than MinElapsedTimeForNewSession keep the current session. For
            // example, 120 is below 300 and returns early, while exactly 300 starts a new one.
            if (TimeSinceLostFocus < MinElapsedTimeForNewSession)
            {
                return;
            }

            SessionInfoProvider.GenerateNewSessionID();

            var sessionStartEvent = new CopernicusSessionStartEvent()
            {
                LaunchType = CopernicusSessionStartLaunchType.Foreground,
                LoadTime = 0
            };

            SendCopernicusSessionStartEventSignal.Dispatch(sessionStartEvent);
        }
    }
}
