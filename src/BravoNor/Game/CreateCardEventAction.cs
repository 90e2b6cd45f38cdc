/*
 * Builds a create-card animation once and caches it. Preload fills the animation with the card id,
 * the order in the lane, the lane taken from the first target and the face-down flag.
 */
using UnityEngine;

namespace BravoNor.Game
{
	public class CreateCardEventAction : VisualEffectEventAction
	{
		CreateCardAnimation CreateCardAnimation;

		public int CardId;
		public int OrderInLane;
		public bool IsFaceDown;

		public override EffectAnimation CreateCommonTargetReactionAnimation()
		{
			// Later calls return the same cached instance instead of building a new one.
			if (CreateCardAnimation == null)
			{
				Preload();
			}
			return CreateCardAnimation;
		}

		public override void Preload()
		{
			CreateCardAnimation = AnimationFactory.CreateEffectAnimation<CreateCardAnimation>();
			CreateCardAnimation.CardId = CardId;
			CreateCardAnimation.OrderInLane = OrderInLane;
			CreateCardAnimation.LaneId = TargetIds[0];
			CreateCardAnimation.IsFaceDown = IsFaceDown;
		}
	}
}
