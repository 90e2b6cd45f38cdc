/*
 * Builds a transform-card animation once and caches it. Preload sets TransformedCardId from the
 * first target, and CardId, OrderInLane and LaneId from this action's fields.
 */
using UnityEngine;

namespace BravoNor.Game
{
	public class TransformCardEventAction : VisualEffectEventAction
	{
		TransformCardAnimation TransformCardAnimation;

		public int CardId;
		public int OrderInLane;

		public override EffectAnimation CreateCommonTargetReactionAnimation()
		{
			// Later calls return the same cached instance instead of building a new one.
			if (TransformCardAnimation == null)
			{
				Preload();
			}
			return TransformCardAnimation;
		}

		public override void Preload()
		{
			TransformCardAnimation = AnimationFactory.CreateEffectAnimation<TransformCardAnimation>();
            TransformCardAnimation.TransformedCardId = TargetIds[0];
            TransformCardAnimation.CardId = CardId;
            TransformCardAnimation.OrderInLane = OrderInLane;
            TransformCardAnimation.LaneId = LaneId;
		}
	}
}
