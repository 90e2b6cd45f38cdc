/*
 * Looks up the first target as an ability-grantable target and has it build the animation for
 * gaining AbilityType.
 */
using BravoNor.Engine.Components;

namespace BravoNor.Game
{
	public class GrantAbilityEventAction : VisualEffectEventAction
	{
		public GrantableAbilityType AbilityType;

		public override EffectAnimation CreateCommonTargetReactionAnimation()
		{
			var target = EntityViewMapper.GetViewObject<AbilityGrantableTarget>(TargetIds[0]);
			return target.CreateAbilityGrantedAnimation(AnimationFactory, AbilityType);
		}
	}
}
