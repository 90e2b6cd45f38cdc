/*
 * Opens the card inspection overlay for a tapped entity that can be inspected. It gathers a config
 * covering the entity and its neighbors, dispatches it, marks the gesture handled, plays the open
 * sound and drops any stickied card. A tap on a non-inspectable entity does nothing and leaves the
 * gesture unhandled.
 */
namespace BravoNor.Game {

	using BravoNor.Application;
	using BravoNor.CardInspection;
	using PC;
	using strange.extensions.injector.api;

	public class InspectTappedCardEntityCommand : HeroesCommand {

		[Inject]
		public EntityGestureData EntityGestureData { private get; set; }

		[Inject]
		public ShowCardInspectionOverlaySignal ShowCardInspectionOverlaySignal { private get; set; }

		[Inject]
		public GenericSoundSignal SoundSignal { private get; set; }

		[Inject]
		public CardInspectabilityChecker InspectabilityChecker { private get; set; }

		[Inject]
		public CardInspectionUtilities CardInspectionModel { private get; set; }
		
		[Inject]
		public DropStickiedCardSignal DropStickiedCardSignal { private get; set; }

		public override void Execute() {
			int entityId = EntityGestureData.TappedEntityId;

			if (InspectabilityChecker.CanInspectEntity(entityId)) {
				CardInspectionOverlayConfig config = CardInspectionModel.GatherInspectionConfigForEntityAndNeighbors(entityId);
				ShowCardInspectionOverlaySignal.Dispatch(config);

				// Handled is set only on this branch, so other gesture handlers can still act on
				// non-inspectable taps.
				EntityGestureData.Handled = true;
				SoundSignal.Dispatch(GenericSoundData.GetInstance("UI_OpenInspectionView"));

				DropStickiedCardSignal.Dispatch();
			}
		}
	}
}
