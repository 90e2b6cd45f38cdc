/*
 * Turns off the combat overlay on the view controller mapped to the injected lane id.
 */
namespace BravoNor.Game {

	using BravoNor.Application;

	public class LaneCombatEndCommand : HeroesCommand {

		[Inject]
		public int LaneId { private get; set; }

		[Inject]
		public EntityViewMapper EntityViewMapper { private get; set; }

		public override void Execute() {
			var laneViewController = EntityViewMapper.GetViewObject<LaneViewController>(LaneId);
			
			// A lane with no mapped view controller is skipped without error.
			if (laneViewController != null) {
				laneViewController.SetActiveCombatOverlay(false);
			}
		}
	}
}
