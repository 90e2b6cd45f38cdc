/*
 * Turns in pending quests when the requested screen is the landing screen; loads of any other
 * screen do nothing.
 */
namespace BravoNor.Inventory {

	using BravoNor.Application;
	using BravoNor.Quests;

	public class LandingScreenLoadedCommand : HeroesCommand {

		[Inject]
		public ScreenRequest ScreenRequest { private get; set; }

		[Inject]
		public TurnInPendingQuestsSignal TurnInPendingQuestsSignal { private get; set; }

        public override void Execute() {

			// An ordinal, case-sensitive comparison of the requested name.
			if (ScreenRequest.Name == "LandingScreen") {
				TurnInPendingQuestsSignal.Dispatch();
			}
		}
	}
}
