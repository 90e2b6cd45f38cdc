/*
 * Looks up the first target as a health target and has it build a heal animation for HealAmount.
 */
using UnityEngine;

namespace BravoNor.Game
{
	public class HealEventAction : VisualEffectEventAction
	{
		public int HealAmount;

		public override EffectAnimation CreateCommonTargetReactionAnimation()
		{
			var target = EntityViewMapper.GetViewObject<HealthTarget>(TargetIds[0]);
			return target.CreateHealAnimation(AnimationFactory, HealAmount);
		}
	}
}
