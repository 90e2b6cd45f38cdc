/*
 * Builds a sun-cost change animation for the first target card, carrying SunCostDelta as the
 * change to show.
 */
using UnityEngine;

namespace BravoNor.Game
{
	public class ModifySunCostEventAction : VisualEffectEventAction
	{
		public int SunCostDelta;

		public override EffectAnimation CreateCommonTargetReactionAnimation()
		{
			var animation = AnimationFactory.CreateEffectAnimation<ModifySunCostAnimation>();
			animation.CardId = TargetIds[0];
			animation.SunCostDelta = SunCostDelta;
			return animation;
		}
	}
}
