/*
 * Builds the return-to-hand animation that moves the first target card, from LaneId, into the hand
 * given by HandId.
 */
namespace BravoNor.Game
{
	public class BounceEventAction : VisualEffectEventAction
	{
		public int HandId;

		public override EffectAnimation CreateCommonTargetReactionAnimation()
		{
			var animation = AnimationFactory.CreateEffectAnimation<ReturnToHandFromPlayAnimation>();
			animation.CardId = TargetIds[0];
			animation.HandId = HandId;
			animation.LaneId = LaneId;
			return animation;
		}
	}
}
