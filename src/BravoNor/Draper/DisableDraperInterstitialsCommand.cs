/*
 * Signal and command pair with no parameters; running the command tells
 * HeroesDraperInterstitialCoordinator to prevent interstitials from showing.
 */
using BravoNor.Application;
using strange.extensions.command.impl;

namespace BravoNor.Draper
{
    public class DisableDraperInterstitialsSignal : strange.extensions.signal.impl.Signal
    {
    }

    public class DisableDraperInterstitialsCommand : HeroesCommand
    {
        [Inject]
        public HeroesDraperInterstitialCoordinator HeroesDraperInterstitialCoordinator { private get; set; }

        public override void Execute()
        {
            HeroesDraperInterstitialCoordinator.PreventShowing();
        }
    }
}
