/*
 * Produces no target reaction of its own: its common reaction is a null effect animation.
 */
using UnityEngine;
using FullSerializer;

namespace BravoNor.Game
{
	public class DestroyCardEventAction : VisualEffectEventAction
	{
		public override EffectAnimation CreateCommonTargetReactionAnimation()
		{
			return AnimationFactory.CreateEffectAnimation<NullEffectAnimation>();
		}
	}
}
