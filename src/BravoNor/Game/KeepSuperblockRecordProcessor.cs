/*
 * Handles a keep-superblock record by queuing an end-of-sub-turn animation, dispatching the
 * superblock phase-end signal, then queuing an animation that moves the superblock to the hand
 * view mapped from the record's hand id.
 */
namespace BravoNor.Game {

	using BravoNor.Engine.Records;

	public class KeepSuperblockRecordProcessor {

		[Inject]
		public EffectAnimationFactory AnimationFactory { private get; set; }

		[Inject]
		public EffectAnimationQueue AnimationQueue { private get; set; }

		[Inject]
		public PlaySuperblockPhaseEndSignal PlaySuperblockPhaseEndSignal { private get; set; }

		[Inject]
		public EntityViewMapper EntityViewMapper { private get; set; }

		/// <summary>
		/// Queues the sub-turn end animation before the move-to-hand animation, so they play in
		/// that order.
		/// </summary>
		public virtual void ProcessRecord(KeepSuperblockRecord record) {

			EndSubTurnStateAnimation endSubTurnStateAnimation = AnimationFactory.CreateEffectAnimation<EndSubTurnStateAnimation>();
			AnimationQueue.AddAnimation(endSubTurnStateAnimation);

			// Dispatched between the two queue additions, so listeners run after the first
			// animation is queued but before the second one exists.
			PlaySuperblockPhaseEndSignal.Dispatch();

			HandView handView = EntityViewMapper.GetViewObject<HandView>(record.HandId);
			MoveSuperblockToHandEffectAnimation moveSuperblockToHandEffectAnimation = AnimationFactory.CreateEffectAnimation<MoveSuperblockToHandEffectAnimation>();
			moveSuperblockToHandEffectAnimation.HandView = handView;
			AnimationQueue.AddAnimation(moveSuperblockToHandEffectAnimation);
		}

	}
}
