/*
 * Handles a screen request for the landing-screen interstitial placement. If the requested
 * screen's name matches, it starts loading that placement on the coordinator; otherwise it asks
 * the coordinator to block the placement from showing.
 */
using BravoNor.Application;

namespace BravoNor.Draper
{
    public class LoadOrCancelLandingScreenDraperInterstitialCommand : HeroesCommand
    {
        [Inject]
        public ScreenRequest ScreenRequest { private get; set; }

        [Inject]
        public HeroesDraperInterstitialCoordinator HeroesDraperInterstitialCoordinator { private get; set; }

        public override void Execute()
        {
            // Any screen other than the landing screen cancels a pending landing-screen
            // interstitial.
            if (ScreenRequest.Name == "LandingScreen")
            {
                // This command only loads the placement and never asks the coordinator to show it.
                HeroesDraperInterstitialCoordinator.Load(DraperPlacementNames.LandingScreenInterstitial);
            }
            else
            {
                HeroesDraperInterstitialCoordinator.PreventShowingPlacement(DraperPlacementNames.LandingScreenInterstitial);
            }
        }
    }
}
