/*
 * Looks up the first target as a card target and has it build its slow animation.
 */
using UnityEngine;

namespace BravoNor.Game
{
	public class SlowEventAction : VisualEffectEventAction
	{
		public override EffectAnimation CreateCommonTargetReactionAnimation()
		{
			var target = EntityViewMapper.GetViewObject<CardTarget>(TargetIds[0]);
			return target.CreateSlowAnimation(AnimationFactory);
		}
	}
}
