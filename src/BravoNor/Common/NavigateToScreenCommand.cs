/*
 * Navigates to the plant or zombie headquarters chosen by the injected destination, first
 * dispatching a landing-screen transition start tagged with that faction's name.
 */
using BravoNor.Application;
using BravoNor.Engine;
using BravoNor.CopernicusEvents;

namespace BravoNor.Common
{
    public class NavigateToScreenCommand : HeroesCommand
    {
        [Inject]
        public NavigationType Destination { private get; set; }

        [Inject]
        public ShowPlantHeadQuartersSignal ShowPlantHeadQuartersSignal { private get; set; }

        [Inject]
        public ShowZombieHeadQuartersSignal ShowZombieHeadQuartersSignal { private get; set; }

        [Inject]
        public UIBehaviorTransitionStartSignal UIBehaviorTransitionStartSignal { private get; set; }

        public override void Execute()
        {
            // Destinations other than PlantHq and ZombieHq fall through the switch, and no signal
            // is sent.
            switch (Destination)
            {
                case NavigationType.PlantHq:
                    // The transition signal is dispatched before the show signal for both
                    // factions.
                    UIBehaviorTransitionStartSignal.Dispatch(UIBehaviorTransitionTrackerScreen.LandingScreen, FactionType.Plants.ToString());
                    ShowPlantHeadQuartersSignal.Dispatch();                    
                    break;
                case NavigationType.ZombieHq:
                    UIBehaviorTransitionStartSignal.Dispatch(UIBehaviorTransitionTrackerScreen.LandingScreen, FactionType.Zombies.ToString());
                    ShowZombieHeadQuartersSignal.Dispatch();
                    break;
            }
        }
    }
}
