/*
 * Logs the standard tutorial-complete telemetry event with an empty parameter dictionary, but only
 * when the injected funnel event is the landing-screen-appears step; any other funnel event makes
 * Execute return without logging.
 */
using System.Collections.Generic;
using BravoNor.Application;
using BravoNor.CopernicusEvents;

namespace BravoNor.Progression
{
    public class NimbleTelemetryTutorialCompleteCommand :
        HeroesCommand
    {
        [Inject]
        public CopernicusFunnelEvent CopernicusFunnelEvent { private get; set; }

        [Inject]
        public NimbleTelemetry NimbleTelemetry { private get; set; }
        
        public override void Execute()
        {
            if (CopernicusFunnelEvent.FunnelEvent != CopernicusFunnelEventsVersionThree.LandingScreenAppears)
            {
                return;
            }
            
            NimbleTelemetry.LogEvent("NIMBLESTANDARD::TUTORIAL_COMPLETE", 
                new Dictionary<string, string>());
        }
    }
}
