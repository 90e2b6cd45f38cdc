/*
 * Queues the session-start interstitial: Load starts the request, then ShowWhenReady asks for it
 * to be shown as soon as the load succeeds.
 */
using BravoNor.Application;

namespace BravoNor.Draper
{
    public class LoadAndShowSessionStartDraperInterstitialCommand : HeroesCommand
    {
        [Inject]
        public HeroesDraperInterstitialCoordinator HeroesDraperInterstitialCoordinator { private get; set; }

        public override void Execute()
        {
            HeroesDraperInterstitialCoordinator.Load(DraperPlacementNames.SessionStartInterstitial);
            HeroesDraperInterstitialCoordinator.ShowWhenReady();
        }
    }
}
