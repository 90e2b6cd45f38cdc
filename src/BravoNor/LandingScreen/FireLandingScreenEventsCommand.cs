/*
 * Asks the landing-screen event manager to fire its next event; QueueLandingScreenEventsCommand
 * fills that manager's queue.
 */
using BravoNor.Application;

namespace BravoNor.LandingScreen
{
    public class FireLandingScreenEventsCommand : HeroesCommand
	{
        [Inject]
        public LandingScreenEventManager LandingScreenEventManager { private get; set; }

		public override void Execute()
		{
            LandingScreenEventManager.FireNextEvent();
		}
	}
}
